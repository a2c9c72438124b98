/*
 * Holds per-user save records, each a class with plain int fields and, in some cases, one capped
 * list of child records. Each record converts to and from compact JSON through LitJson. Encoding
 * first runs VerifyFieldLength, which may trim an over-long list in place. It then writes an
 * object whose property names are single letters and leaves out every zero int and every empty
 * list. Decoding reads the same letters back, copies only values held as ints and appends array
 * items to the existing list, so a reused instance should go through ResetMsg before it is decoded
 * into. EncodeToString and DecodeFromString wrap these steps for whole strings, and RandFillSelf
 * fills an instance with values from ProtocolHelper.GetRandNumber.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace NetIOLayer
{
    /// <summary>
    /// Save record pairing a user id with up to data_array_max_len pet entries. The list is written
    /// under key "d" as a JSON array of nested PetData objects.
    /// </summary>
    public class SavePetList {
        /// <summary>
        /// Cap that VerifyFieldLength compares data_array.Count against before every encode. It is
        /// a static field, so one value is shared by all SavePetList instances.
        /// </summary>
        public static int data_array_max_len = 100;

        /// <summary>
        /// Zero means unset here: EncodeToJson skips a zero id, so a user id of 0 does not appear
        /// in the output at all.
        /// </summary>
        public int user_id;
        public List<PetData> data_array;

        /// <summary>
        /// Starts with a zero id and an empty list rather than null, so the encode, decode and
        /// reset paths can use data_array without a null check.
        /// </summary>
        public SavePetList() {
            this.user_id = 0;
            this.data_array = new List<PetData>();
        }

        /// <summary>
        /// Writes one JSON object into a writer the caller owns, so the object can also sit inside
        /// an enclosing array or object. It calls VerifyFieldLength first, which can shorten
        /// data_array on this instance. Example: user_id 7 with two pets gives
        /// {"a":7,"d":[{...},{...}]}, and a freshly built instance gives {}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer) {
            this.VerifyFieldLength();
            writer.WriteObjectStart();
            // A zero id is left out. Because DecodeFromJson leaves a field alone when its key is
            // missing, a zero id reads back as whatever the target instance already held.
            if (this.user_id != 0) {
                writer.WritePropertyName("a");
                writer.Write(this.user_id);
            }
            // An empty list writes no "d" key at all rather than an empty array. Either way,
            // decoding leaves the target list unchanged.
            if (this.data_array.Count > 0) {
                writer.WritePropertyName("d");
                writer.WriteArrayStart();
                // Each element writes its own complete nested object between the array brackets,
                // in list order.
                foreach (var elementItem in this.data_array) {
                    elementItem.EncodeToJson(writer);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns false only when the node is not a JSON object. Missing keys, non-int ids and a
        /// "d" that is not an array are skipped silently, and the call still returns true. Fields
        /// are overwritten, not reset, and decoded items are appended after whatever data_array
        /// already holds.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData) {
            if (!jsonData.IsObject)
                return false;
            if (jsonData.ContainsKey("a")) {
                JsonData user_idJson = ((JsonData)jsonData)["a"];
                // The IsInt check guards the explicit cast below, which LitJson rejects for nodes
                // that do not hold an int. A string or floating value leaves user_id as it was.
                if (user_idJson.IsInt)
                    this.user_id = (int)user_idJson;
            }
            if (jsonData.ContainsKey("d")) {
                JsonData data_arrayJson = ((JsonData)jsonData)["d"];
                if (data_arrayJson.IsArray) {
                    // Items are appended in array order, and no cap is applied while decoding. A
                    // 150-item array yields 150 entries until the next encode trims them. Decoding
                    // twice into the same instance without ResetMsg doubles the list.
                    for (int i = 0; i < data_arrayJson.Count; ++i) {
                        PetData elementItem = new PetData();
                        // The element's true or false result is ignored, so an array item that is
                        // not an object still adds a default PetData to the list.
                        elementItem.DecodeFromJson(data_arrayJson[i]);
                        this.data_array.Add(elementItem);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Uses a fresh writer on each call, so the returned string holds this object alone. As a
        /// side effect, the VerifyFieldLength inside EncodeToJson may trim data_array.
        /// </summary>
        public string EncodeToString() {
            JsonWriter jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        /// <summary>
        /// Exceptions from JsonMapper.ToObject on malformed text are logged and turned into false,
        /// and so are any exceptions thrown while decoding. A decode that throws partway through
        /// may leave some fields already set and some pets already appended.
        /// </summary>
        public bool DecodeFromString(string msg) {
            try {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            } catch (Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Sets a random id and appends 100 random PetData entries after any already present.
        /// Called on a non-empty list, it pushes the count past the cap, and the next encode trims
        /// the list back.
        /// </summary>
        public void RandFillSelf() {
            this.user_id = ProtocolHelper.GetRandNumber();
            {
                for (int i = 0; i < 100; ++i) {
                    PetData elementItem = new PetData();
                    elementItem.RandFillSelf();
                    this.data_array.Add(elementItem);
                }
            }
        }

        /// <summary>
        /// Returns the instance to its constructed state while keeping the same list object. Call
        /// it before reusing an instance with DecodeFromJson or RandFillSelf, since both add to
        /// data_array instead of replacing it.
        /// </summary>
        public void ResetMsg() {
            this.user_id = 0;
            this.data_array.Clear();
        }

        /// <summary>
        /// Runs at the start of EncodeToJson. When the count exceeds the cap, it keeps the first
        /// 100 entries. Example: with 130 entries it logs an error, and RemoveRange(100, 30) drops
        /// entries 100 to 129. Each remaining entry then checks its own fields through
        /// PetData.VerifyFieldLength.
        /// </summary>
        public void VerifyFieldLength() {
            if (data_array.Count > data_array_max_len) {
                // this.ToString() is the default object text, which is the type's full name, since
                // this class does not override it. The log line therefore reads
                // NetIOLayer.SavePetList.data_array LengthOverFlow.
                MyLogger.LogError(this.ToString() + ".data_array LengthOverFlow");
                this.data_array.RemoveRange(100, this.data_array.Count - 100);
            }
            foreach (var elementItem in this.data_array) {
                elementItem.VerifyFieldLength();
            }
        }
    }
    /// <summary>
    /// Save record of a user id and two month-card expiry values, written under keys "a", "c" and
    /// "m". It has no list, so nothing is trimmed before encoding.
    /// </summary>
    public class SavePlayerMonthCard {
        public int user_id;
        /// <summary>
        /// An expiry of 0 is left out on encode and cannot be told apart from an absent key on
        /// decode.
        /// </summary>
        public int month_card1_expired;
        public int month_card2_expired;

        public SavePlayerMonthCard() {
            this.user_id = 0;
            this.month_card1_expired = 0;
            this.month_card2_expired = 0;
        }

        /// <summary>
        /// Example: user_id 5, month_card1_expired 0 and month_card2_expired 9 encode as
        /// {"a":5,"m":9}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer) {
            this.VerifyFieldLength();
            writer.WriteObjectStart();
            if (this.user_id != 0) {
                writer.WritePropertyName("a");
                writer.Write(this.user_id);
            }
            if (this.month_card1_expired != 0) {
                writer.WritePropertyName("c");
                writer.Write(this.month_card1_expired);
            }
            if (this.month_card2_expired != 0) {
                writer.WritePropertyName("m");
                writer.Write(this.month_card2_expired);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Each key is read on its own: a value of the wrong type skips only that field, and the
        /// call still returns true as long as the node is an object.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData) {
            if (!jsonData.IsObject)
                return false;
            if (jsonData.ContainsKey("a")) {
                JsonData user_idJson = ((JsonData)jsonData)["a"];
                if (user_idJson.IsInt)
                    this.user_id = (int)user_idJson;
            }
            if (jsonData.ContainsKey("c")) {
                JsonData month_card1_expiredJson = ((JsonData)jsonData)["c"];
                if (month_card1_expiredJson.IsInt)
                    this.month_card1_expired = (int)month_card1_expiredJson;
            }
            if (jsonData.ContainsKey("m")) {
                JsonData month_card2_expiredJson = ((JsonData)jsonData)["m"];
                if (month_card2_expiredJson.IsInt)
                    this.month_card2_expired = (int)month_card2_expiredJson;
            }
            return true;
        }

        public string EncodeToString() {
            JsonWriter jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        /// <summary>
        /// Returns false both for text that does not parse as JSON and for JSON whose top level is
        /// not an object.
        /// </summary>
        public bool DecodeFromString(string msg) {
            try {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            } catch (Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Overwrites all three fields with values from ProtocolHelper.GetRandNumber. Unlike the
        /// list records, there is nothing to append to, so repeated calls do not accumulate.
        /// </summary>
        public void RandFillSelf() {
            this.user_id = ProtocolHelper.GetRandNumber();
            this.month_card1_expired = ProtocolHelper.GetRandNumber();
            this.month_card2_expired = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg() {
            this.user_id = 0;
            this.month_card1_expired = 0;
            this.month_card2_expired = 0;
        }

        /// <summary>
        /// Empty because this record has no list to cap. EncodeToJson still calls it before
        /// writing.
        /// </summary>
        public void VerifyFieldLength() {
        }
    }
    /// <summary>
    /// Save record of a user id, a sign time and a sign count, written under keys "a", "s" and "o".
    /// </summary>
    public class SavePlayerDailySign {
        public int user_id;
        public int daily_sign_time;
        public int global_sign_count;

        public SavePlayerDailySign() {
            this.user_id = 0;
            this.daily_sign_time = 0;
            this.global_sign_count = 0;
        }

        /// <summary>
        /// Zero values are skipped. Example: user_id 12 with daily_sign_time 0 and
        /// global_sign_count 3 encodes as {"a":12,"o":3}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer) {
            this.VerifyFieldLength();
            writer.WriteObjectStart();
            if (this.user_id != 0) {
                writer.WritePropertyName("a");
                writer.Write(this.user_id);
            }
            if (this.daily_sign_time != 0) {
                writer.WritePropertyName("s");
                writer.Write(this.daily_sign_time);
            }
            if (this.global_sign_count != 0) {
                writer.WritePropertyName("o");
                writer.Write(this.global_sign_count);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Letters are assigned per class. Here "s" holds daily_sign_time, in MailStatusUnit it
        /// holds mail_status, and in SavePlayerMailStatus it holds a list. A string must therefore
        /// be decoded with the class that wrote it, or fields land in the wrong place or are
        /// skipped.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData) {
            if (!jsonData.IsObject)
                return false;
            if (jsonData.ContainsKey("a")) {
                JsonData user_idJson = ((JsonData)jsonData)["a"];
                if (user_idJson.IsInt)
                    this.user_id = (int)user_idJson;
            }
            if (jsonData.ContainsKey("s")) {
                JsonData daily_sign_timeJson = ((JsonData)jsonData)["s"];
                if (daily_sign_timeJson.IsInt)
                    this.daily_sign_time = (int)daily_sign_timeJson;
            }
            if (jsonData.ContainsKey("o")) {
                JsonData global_sign_countJson = ((JsonData)jsonData)["o"];
                if (global_sign_countJson.IsInt)
                    this.global_sign_count = (int)global_sign_countJson;
            }
            return true;
        }

        public string EncodeToString() {
            JsonWriter jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        /// <summary>
        /// Parsing and decoding failures are logged through MyLogger and reported as false rather
        /// than thrown.
        /// </summary>
        public bool DecodeFromString(string msg) {
            try {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            } catch (Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        public void RandFillSelf() {
            this.user_id = ProtocolHelper.GetRandNumber();
            this.daily_sign_time = ProtocolHelper.GetRandNumber();
            this.global_sign_count = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// Zeroing every field matters before decoding into a reused instance, because keys absent
        /// from the JSON leave the old values in place.
        /// </summary>
        public void ResetMsg() {
            this.user_id = 0;
            this.daily_sign_time = 0;
            this.global_sign_count = 0;
        }

        public void VerifyFieldLength() {
        }
    }
    /// <summary>
    /// One mail entry, with the uid under "a" and the status under "s". It is encoded on its own or
    /// as one element of SavePlayerMailStatus.data_array.
    /// </summary>
    public class MailStatusUnit {
        public int mail_uid;
        public int mail_status;

        public MailStatusUnit() {
            this.mail_uid = 0;
            this.mail_status = 0;
        }

        /// <summary>
        /// When called from SavePlayerMailStatus, it writes straight into the parent's writer
        /// inside an array, so it must emit exactly one complete object. A unit with both fields
        /// zero writes {}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer) {
            this.VerifyFieldLength();
            writer.WriteObjectStart();
            if (this.mail_uid != 0) {
                writer.WritePropertyName("a");
                writer.Write(this.mail_uid);
            }
            if (this.mail_status != 0) {
                writer.WritePropertyName("s");
                writer.Write(this.mail_status);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// SavePlayerMailStatus ignores this return value, so an array item that is not an object
        /// still becomes a unit with both fields at 0.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData) {
            if (!jsonData.IsObject)
                return false;
            if (jsonData.ContainsKey("a")) {
                JsonData mail_uidJson = ((JsonData)jsonData)["a"];
                if (mail_uidJson.IsInt)
                    this.mail_uid = (int)mail_uidJson;
            }
            if (jsonData.ContainsKey("s")) {
                JsonData mail_statusJson = ((JsonData)jsonData)["s"];
                if (mail_statusJson.IsInt)
                    this.mail_status = (int)mail_statusJson;
            }
            return true;
        }

        public string EncodeToString() {
            JsonWriter jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        public bool DecodeFromString(string msg) {
            try {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            } catch (Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Overwrites both fields with random values. SavePlayerMailStatus.RandFillSelf calls it
        /// once for each unit it creates.
        /// </summary>
        public void RandFillSelf() {
            this.mail_uid = ProtocolHelper.GetRandNumber();
            this.mail_status = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// Sets both fields to 0, which makes the unit encode as an empty object {}.
        /// </summary>
        public void ResetMsg() {
            this.mail_uid = 0;
            this.mail_status = 0;
        }

        /// <summary>
        /// Empty because the unit holds only ints. SavePlayerMailStatus.VerifyFieldLength still
        /// calls it for each kept entry.
        /// </summary>
        public void VerifyFieldLength() {
        }
    }
    /// <summary>
    /// User id plus a list of MailStatusUnit entries capped at 60. Unlike the other list records
    /// here, it stores the list under "s" instead of "d".
    /// </summary>
    public class SavePlayerMailStatus {
        /// <summary>
        /// Static cap checked before each encode and shared by every SavePlayerMailStatus instance.
        /// </summary>
        public static int data_array_max_len = 60;

        public int user_id;
        public List<MailStatusUnit> data_array;

        public SavePlayerMailStatus() {
            this.user_id = 0;
            this.data_array = new List<MailStatusUnit>();
        }

        public void EncodeToJson(JsonWriter writer) {
            this.VerifyFieldLength();
            writer.WriteObjectStart();
            if (this.user_id != 0) {
                writer.WritePropertyName("a");
                writer.Write(this.user_id);
            }
            // Each unit is written as a nested object inside the array. An empty list leaves out
            // "s" altogether.
            if (this.data_array.Count > 0) {
                writer.WritePropertyName("s");
                writer.WriteArrayStart();
                foreach (var elementItem in this.data_array) {
                    elementItem.EncodeToJson(writer);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteObjectEnd();
        }

        public bool DecodeFromJson(JsonData jsonData) {
            if (!jsonData.IsObject)
                return false;
            if (jsonData.ContainsKey("a")) {
                JsonData user_idJson = ((JsonData)jsonData)["a"];
                if (user_idJson.IsInt)
                    this.user_id = (int)user_idJson;
            }
            // Reads the list from "s", matching EncodeToJson, and appends the units to any that
            // are already present.
            if (jsonData.ContainsKey("s")) {
                JsonData data_arrayJson = ((JsonData)jsonData)["s"];
                if (data_arrayJson.IsArray) {
                    for (int i = 0; i < data_arrayJson.Count; ++i) {
                        MailStatusUnit elementItem = new MailStatusUnit();
                        elementItem.DecodeFromJson(data_arrayJson[i]);
                        this.data_array.Add(elementItem);
                    }
                }
            }
            return true;
        }

        public string EncodeToString() {
            JsonWriter jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        /// <summary>
        /// Returns false for malformed text, for a top level that is not an object, or for an
        /// exception logged during decoding.
        /// </summary>
        public bool DecodeFromString(string msg) {
            try {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            } catch (Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Appends exactly 60 random units, which fills the list to the cap when it starts empty.
        /// </summary>
        public void RandFillSelf() {
            this.user_id = ProtocolHelper.GetRandNumber();
            {
                for (int i = 0; i < 60; ++i) {
                    MailStatusUnit elementItem = new MailStatusUnit();
                    elementItem.RandFillSelf();
                    this.data_array.Add(elementItem);
                }
            }
        }

        public void ResetMsg() {
            this.user_id = 0;
            this.data_array.Clear();
        }

        /// <summary>
        /// Example: with 75 units the error is logged, RemoveRange(60, 15) keeps units 0 to 59, and
        /// each kept unit then runs its own check.
        /// </summary>
        public void VerifyFieldLength() {
            if (data_array.Count > data_array_max_len) {
                MyLogger.LogError(this.ToString() + ".data_array LengthOverFlow");
                this.data_array.RemoveRange(60, this.data_array.Count - 60);
            }
            foreach (var elementItem in this.data_array) {
                elementItem.VerifyFieldLength();
            }
        }
    }
    /// <summary>
    /// User id plus one serial number, written under "a" and "d".
    /// </summary>
    public class SavePlayerAllSrvMailSN {
        public int user_id;
        public int all_srv_mail_sn;

        public SavePlayerAllSrvMailSN() {
            this.user_id = 0;
            this.all_srv_mail_sn = 0;
        }

        /// <summary>
        /// Either field is left out when zero, so an instance with both fields zero encodes as {}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer) {
            this.VerifyFieldLength();
            writer.WriteObjectStart();
            if (this.user_id != 0) {
                writer.WritePropertyName("a");
                writer.Write(this.user_id);
            }
            if (this.all_srv_mail_sn != 0) {
                writer.WritePropertyName("d");
                writer.Write(this.all_srv_mail_sn);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Here "d" must be an int. A string written by a list record, where "d" is an array,
        /// leaves all_srv_mail_sn untouched because IsInt is false.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData) {
            if (!jsonData.IsObject)
                return false;
            if (jsonData.ContainsKey("a")) {
                JsonData user_idJson = ((JsonData)jsonData)["a"];
                if (user_idJson.IsInt)
                    this.user_id = (int)user_idJson;
            }
            if (jsonData.ContainsKey("d")) {
                JsonData all_srv_mail_snJson = ((JsonData)jsonData)["d"];
                if (all_srv_mail_snJson.IsInt)
                    this.all_srv_mail_sn = (int)all_srv_mail_snJson;
            }
            return true;
        }

        public string EncodeToString() {
            JsonWriter jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        /// <summary>
        /// Exceptions from parsing or decoding are logged and turned into false.
        /// </summary>
        public bool DecodeFromString(string msg) {
            try {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            } catch (Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Overwrites both fields with random values.
        /// </summary>
        public void RandFillSelf() {
            this.user_id = ProtocolHelper.GetRandNumber();
            this.all_srv_mail_sn = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg() {
            this.user_id = 0;
            this.all_srv_mail_sn = 0;
        }

        public void VerifyFieldLength() {
        }
    }
    /// <summary>
    /// User id and up to 60 AchievementData entries under "d". It follows the same trim-on-encode
    /// and append-on-decode rules as SavePetList.
    /// </summary>
    public class SaveAchievementList {
        /// <summary>
        /// Static cap shared by all instances and compared against data_array.Count in
        /// VerifyFieldLength.
        /// </summary>
        public static int data_array_max_len = 60;

        public int user_id;
        public List<AchievementData> data_array;

        public SaveAchievementList() {
            this.user_id = 0;
            this.data_array = new List<AchievementData>();
        }

        /// <summary>
        /// Trims the list through VerifyFieldLength, then writes the id and, if the list is not
        /// empty, a "d" array of nested objects.
        /// </summary>
        public void EncodeToJson(JsonWriter writer) {
            this.VerifyFieldLength();
            writer.WriteObjectStart();
            if (this.user_id != 0) {
                writer.WritePropertyName("a");
                writer.Write(this.user_id);
            }
            if (this.data_array.Count > 0) {
                writer.WritePropertyName("d");
                writer.WriteArrayStart();
                foreach (var elementItem in this.data_array) {
                    elementItem.EncodeToJson(writer);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns false only for a non-object node. List items are appended without a cap, which
        /// is applied later by the next encode.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData) {
            if (!jsonData.IsObject)
                return false;
            if (jsonData.ContainsKey("a")) {
                JsonData user_idJson = ((JsonData)jsonData)["a"];
                if (user_idJson.IsInt)
                    this.user_id = (int)user_idJson;
            }
            if (jsonData.ContainsKey("d")) {
                JsonData data_arrayJson = ((JsonData)jsonData)["d"];
                if (data_arrayJson.IsArray) {
                    for (int i = 0; i < data_arrayJson.Count; ++i) {
                        AchievementData elementItem = new AchievementData();
                        // Items that fail to decode are still added, because this return value is
                        // not checked.
                        elementItem.DecodeFromJson(data_arrayJson[i]);
                        this.data_array.Add(elementItem);
                    }
                }
            }
            return true;
        }

        public string EncodeToString() {
            JsonWriter jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        public bool DecodeFromString(string msg) {
            try {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            } catch (Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Appends 60 random entries after any existing ones, so call ResetMsg first to get exactly
        /// 60.
        /// </summary>
        public void RandFillSelf() {
            this.user_id = ProtocolHelper.GetRandNumber();
            {
                for (int i = 0; i < 60; ++i) {
                    AchievementData elementItem = new AchievementData();
                    elementItem.RandFillSelf();
                    this.data_array.Add(elementItem);
                }
            }
        }

        public void ResetMsg() {
            this.user_id = 0;
            this.data_array.Clear();
        }

        /// <summary>
        /// Keeps the first 60 entries when the list is longer. Example: 61 entries give
        /// RemoveRange(60, 1), which drops the last one. Each remaining entry then verifies itself.
        /// </summary>
        public void VerifyFieldLength() {
            if (data_array.Count > data_array_max_len) {
                MyLogger.LogError(this.ToString() + ".data_array LengthOverFlow");
                this.data_array.RemoveRange(60, this.data_array.Count - 60);
            }
            foreach (var elementItem in this.data_array) {
                elementItem.VerifyFieldLength();
            }
        }
    }
    /// <summary>
    /// User id, achievement point total under "d" and an int bit field under "p".
    /// </summary>
    public class SaveAchievementPoint {
        public int user_id;
        public int total_achievement_point;
        /// <summary>
        /// Stored and sent as a single int. A value with no bits set is 0, so it is left out on
        /// encode and reads back as the target's current value.
        /// </summary>
        public int prize_achievement_bitset;

        public SaveAchievementPoint() {
            this.user_id = 0;
            this.total_achievement_point = 0;
            this.prize_achievement_bitset = 0;
        }

        /// <summary>
        /// Example: user_id 3, total_achievement_point 40 and prize_achievement_bitset 0 encode as
        /// {"a":3,"d":40}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer) {
            this.VerifyFieldLength();
            writer.WriteObjectStart();
            if (this.user_id != 0) {
                writer.WritePropertyName("a");
                writer.Write(this.user_id);
            }
            if (this.total_achievement_point != 0) {
                writer.WritePropertyName("d");
                writer.Write(this.total_achievement_point);
            }
            if (this.prize_achievement_bitset != 0) {
                writer.WritePropertyName("p");
                writer.Write(this.prize_achievement_bitset);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Each of "a", "d" and "p" is copied only when present and held as an int. Otherwise that
        /// field keeps its prior value.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData) {
            if (!jsonData.IsObject)
                return false;
            if (jsonData.ContainsKey("a")) {
                JsonData user_idJson = ((JsonData)jsonData)["a"];
                if (user_idJson.IsInt)
                    this.user_id = (int)user_idJson;
            }
            if (jsonData.ContainsKey("d")) {
                JsonData total_achievement_pointJson = ((JsonData)jsonData)["d"];
                if (total_achievement_pointJson.IsInt)
                    this.total_achievement_point = (int)total_achievement_pointJson;
            }
            if (jsonData.ContainsKey("p")) {
                JsonData prize_achievement_bitsetJson = ((JsonData)jsonData)["p"];
                if (prize_achievement_bitsetJson.IsInt)
                    this.prize_achievement_bitset = (int)prize_achievement_bitsetJson;
            }
            return true;
        }

        public string EncodeToString() {
            JsonWriter jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        public bool DecodeFromString(string msg) {
            try {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            } catch (Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Overwrites all three fields, including the bit field, with values from
        /// ProtocolHelper.GetRandNumber.
        /// </summary>
        public void RandFillSelf() {
            this.user_id = ProtocolHelper.GetRandNumber();
            this.total_achievement_point = ProtocolHelper.GetRandNumber();
            this.prize_achievement_bitset = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg() {
            this.user_id = 0;
            this.total_achievement_point = 0;
            this.prize_achievement_bitset = 0;
        }

        public void VerifyFieldLength() {
        }
    }
    /// <summary>
    /// User id and up to 60 MissionData entries under "d". Encoding trims the list, and decoding
    /// appends to it.
    /// </summary>
    public class SaveMissionList {
        public static int data_array_max_len = 60;

        public int user_id;
        public List<MissionData> data_array;

        public SaveMissionList() {
            this.user_id = 0;
            this.data_array = new List<MissionData>();
        }

        /// <summary>
        /// VerifyFieldLength runs first, so an encode can shorten data_array on this instance as
        /// well as write it.
        /// </summary>
        public void EncodeToJson(JsonWriter writer) {
            this.VerifyFieldLength();
            writer.WriteObjectStart();
            if (this.user_id != 0) {
                writer.WritePropertyName("a");
                writer.Write(this.user_id);
            }
            if (this.data_array.Count > 0) {
                writer.WritePropertyName("d");
                writer.WriteArrayStart();
                foreach (var elementItem in this.data_array) {
                    elementItem.EncodeToJson(writer);
                }
                writer.WriteArrayEnd();
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns true even when "d" is missing or not an array, in which case the list is left as
        /// it was.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData) {
            if (!jsonData.IsObject)
                return false;
            if (jsonData.ContainsKey("a")) {
                JsonData user_idJson = ((JsonData)jsonData)["a"];
                if (user_idJson.IsInt)
                    this.user_id = (int)user_idJson;
            }
            if (jsonData.ContainsKey("d")) {
                JsonData data_arrayJson = ((JsonData)jsonData)["d"];
                if (data_arrayJson.IsArray) {
                    for (int i = 0; i < data_arrayJson.Count; ++i) {
                        MissionData elementItem = new MissionData();
                        elementItem.DecodeFromJson(data_arrayJson[i]);
                        this.data_array.Add(elementItem);
                    }
                }
            }
            return true;
        }

        public string EncodeToString() {
            JsonWriter jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        public bool DecodeFromString(string msg) {
            try {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            } catch (Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Appends 60 random MissionData entries. When the list already holds items, the total
        /// exceeds the cap until the next encode.
        /// </summary>
        public void RandFillSelf() {
            this.user_id = ProtocolHelper.GetRandNumber();
            {
                for (int i = 0; i < 60; ++i) {
                    MissionData elementItem = new MissionData();
                    elementItem.RandFillSelf();
                    this.data_array.Add(elementItem);
                }
            }
        }

        public void ResetMsg() {
            this.user_id = 0;
            this.data_array.Clear();
        }

        /// <summary>
        /// With 90 entries, RemoveRange(60, 30) keeps the first 60 after the error is logged, and
        /// the remaining entries each run their own check.
        /// </summary>
        public void VerifyFieldLength() {
            if (data_array.Count > data_array_max_len) {
                MyLogger.LogError(this.ToString() + ".data_array LengthOverFlow");
                this.data_array.RemoveRange(60, this.data_array.Count - 60);
            }
            foreach (var elementItem in this.data_array) {
                elementItem.VerifyFieldLength();
            }
        }
    }
    /// <summary>
    /// User id, mission point total under "d" and an int bit field under "p", laid out the same way
    /// as SaveAchievementPoint.
    /// </summary>
    public class SaveMissionPoint {
        public int user_id;
        public int total_mission_point;
        public int prize_mission_bitset;

        public SaveMissionPoint() {
            this.user_id = 0;
            this.total_mission_point = 0;
            this.prize_mission_bitset = 0;
        }

        /// <summary>
        /// Zero fields are left out. Example: all three fields at 0 encode as {}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer) {
            this.VerifyFieldLength();
            writer.WriteObjectStart();
            if (this.user_id != 0) {
                writer.WritePropertyName("a");
                writer.Write(this.user_id);
            }
            if (this.total_mission_point != 0) {
                writer.WritePropertyName("d");
                writer.Write(this.total_mission_point);
            }
            if (this.prize_mission_bitset != 0) {
                writer.WritePropertyName("p");
                writer.Write(this.prize_mission_bitset);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// A value held as a non-int JSON type, such as a string, skips that field but does not
        /// make the call return false.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData) {
            if (!jsonData.IsObject)
                return false;
            if (jsonData.ContainsKey("a")) {
                JsonData user_idJson = ((JsonData)jsonData)["a"];
                if (user_idJson.IsInt)
                    this.user_id = (int)user_idJson;
            }
            if (jsonData.ContainsKey("d")) {
                JsonData total_mission_pointJson = ((JsonData)jsonData)["d"];
                if (total_mission_pointJson.IsInt)
                    this.total_mission_point = (int)total_mission_pointJson;
            }
            if (jsonData.ContainsKey("p")) {
                JsonData prize_mission_bitsetJson = ((JsonData)jsonData)["p"];
                if (prize_mission_bitsetJson.IsInt)
                    this.prize_mission_bitset = (int)prize_mission_bitsetJson;
            }
            return true;
        }

        public string EncodeToString() {
            JsonWriter jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        public bool DecodeFromString(string msg) {
            try {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            } catch (Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Overwrites all three fields with random values.
        /// </summary>
        public void RandFillSelf() {
            this.user_id = ProtocolHelper.GetRandNumber();
            this.total_mission_point = ProtocolHelper.GetRandNumber();
            this.prize_mission_bitset = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg() {
            this.user_id = 0;
            this.total_mission_point = 0;
            this.prize_mission_bitset = 0;
        }

        public void VerifyFieldLength() {
        }
    }
    /// <summary>
    /// User id plus a refresh time, written under "a" and "d".
    /// </summary>
    public class SaveMissionRefreshTime {
        public int user_id;
        public int mission_refresh_time;

        public SaveMissionRefreshTime() {
            this.user_id = 0;
            this.mission_refresh_time = 0;
        }

        /// <summary>
        /// A refresh time of 0 is left out, so the output carries only "a" when the time is unset.
        /// </summary>
        public void EncodeToJson(JsonWriter writer) {
            this.VerifyFieldLength();
            writer.WriteObjectStart();
            if (this.user_id != 0) {
                writer.WritePropertyName("a");
                writer.Write(this.user_id);
            }
            if (this.mission_refresh_time != 0) {
                writer.WritePropertyName("d");
                writer.Write(this.mission_refresh_time);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Fields absent from the JSON keep their current values. Use ResetMsg first to decode into
        /// a clean instance.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData) {
            if (!jsonData.IsObject)
                return false;
            if (jsonData.ContainsKey("a")) {
                JsonData user_idJson = ((JsonData)jsonData)["a"];
                if (user_idJson.IsInt)
                    this.user_id = (int)user_idJson;
            }
            if (jsonData.ContainsKey("d")) {
                JsonData mission_refresh_timeJson = ((JsonData)jsonData)["d"];
                if (mission_refresh_timeJson.IsInt)
                    this.mission_refresh_time = (int)mission_refresh_timeJson;
            }
            return true;
        }

        public string EncodeToString() {
            JsonWriter jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        public bool DecodeFromString(string msg) {
            try {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            } catch (Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Overwrites both fields with random values.
        /// </summary>
        public void RandFillSelf() {
            this.user_id = ProtocolHelper.GetRandNumber();
            this.mission_refresh_time = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg() {
            this.user_id = 0;
            this.mission_refresh_time = 0;
        }

        public void VerifyFieldLength() {
        }
    }
    /// <summary>
    /// User id plus three tower ints, written under "i", "n" and "b".
    /// </summary>
    public class SavePlayerTowerResetData {
        public int user_id;
        public int tower_max_pass_id;
        public int tower_next_reset_time;
        /// <summary>
        /// Sent as one int under "b" and left out when zero, like the other fields.
        /// </summary>
        public int tower_pass_bitset0031_clear;

        public SavePlayerTowerResetData() {
            this.user_id = 0;
            this.tower_max_pass_id = 0;
            this.tower_next_reset_time = 0;
            this.tower_pass_bitset0031_clear = 0;
        }

        /// <summary>
        /// Example: user_id 8, tower_max_pass_id 15, tower_next_reset_time 0 and the "b" field 0
        /// encode as {"a":8,"i":15}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer) {
            this.VerifyFieldLength();
            writer.WriteObjectStart();
            if (this.user_id != 0) {
                writer.WritePropertyName("a");
                writer.Write(this.user_id);
            }
            if (this.tower_max_pass_id != 0) {
                writer.WritePropertyName("i");
                writer.Write(this.tower_max_pass_id);
            }
            if (this.tower_next_reset_time != 0) {
                writer.WritePropertyName("n");
                writer.Write(this.tower_next_reset_time);
            }
            if (this.tower_pass_bitset0031_clear != 0) {
                writer.WritePropertyName("b");
                writer.Write(this.tower_pass_bitset0031_clear);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Reads "a", "i", "n" and "b" one by one. Each is copied only when it holds an int, and
        /// the call returns true for any object, even an empty one.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData) {
            if (!jsonData.IsObject)
                return false;
            if (jsonData.ContainsKey("a")) {
                JsonData user_idJson = ((JsonData)jsonData)["a"];
                if (user_idJson.IsInt)
                    this.user_id = (int)user_idJson;
            }
            if (jsonData.ContainsKey("i")) {
                JsonData tower_max_pass_idJson = ((JsonData)jsonData)["i"];
                if (tower_max_pass_idJson.IsInt)
                    this.tower_max_pass_id = (int)tower_max_pass_idJson;
            }
            if (jsonData.ContainsKey("n")) {
                JsonData tower_next_reset_timeJson = ((JsonData)jsonData)["n"];
                if (tower_next_reset_timeJson.IsInt)
                    this.tower_next_reset_time = (int)tower_next_reset_timeJson;
            }
            if (jsonData.ContainsKey("b")) {
                JsonData tower_pass_bitset0031_clearJson = ((JsonData)jsonData)["b"];
                if (tower_pass_bitset0031_clearJson.IsInt)
                    this.tower_pass_bitset0031_clear = (int)tower_pass_bitset0031_clearJson;
            }
            return true;
        }

        public string EncodeToString() {
            JsonWriter jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        public bool DecodeFromString(string msg) {
            try {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            } catch (Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        /// <summary>
        /// Overwrites all four fields with values from ProtocolHelper.GetRandNumber.
        /// </summary>
        public void RandFillSelf() {
            this.user_id = ProtocolHelper.GetRandNumber();
            this.tower_max_pass_id = ProtocolHelper.GetRandNumber();
            this.tower_next_reset_time = ProtocolHelper.GetRandNumber();
            this.tower_pass_bitset0031_clear = ProtocolHelper.GetRandNumber();
        }

        /// <summary>
        /// Zeroes all four fields, which makes the instance encode as {}.
        /// </summary>
        public void ResetMsg() {
            this.user_id = 0;
            this.tower_max_pass_id = 0;
            this.tower_next_reset_time = 0;
            this.tower_pass_bitset0031_clear = 0;
        }

        public void VerifyFieldLength() {
        }
    }
    /// <summary>
    /// User id plus one prize time, written under "a" and "p".
    /// </summary>
    public class SavePlayerTowerDailyPrizeTime {
        public int user_id;
        public int tower_daily_prize_time;

        public SavePlayerTowerDailyPrizeTime() {
            this.user_id = 0;
            this.tower_daily_prize_time = 0;
        }

        /// <summary>
        /// A prize time of 0 is left out. Example: user_id 4 with a prize time of 0 encodes as
        /// {"a":4}.
        /// </summary>
        public void EncodeToJson(JsonWriter writer) {
            this.VerifyFieldLength();
            writer.WriteObjectStart();
            if (this.user_id != 0) {
                writer.WritePropertyName("a");
                writer.Write(this.user_id);
            }
            if (this.tower_daily_prize_time != 0) {
                writer.WritePropertyName("p");
                writer.Write(this.tower_daily_prize_time);
            }
            writer.WriteObjectEnd();
        }

        /// <summary>
        /// Returns false only when the node is not an object. Keys that are missing or hold non-int
        /// values leave their fields unchanged.
        /// </summary>
        public bool DecodeFromJson(JsonData jsonData) {
            if (!jsonData.IsObject)
                return false;
            if (jsonData.ContainsKey("a")) {
                JsonData user_idJson = ((JsonData)jsonData)["a"];
                if (user_idJson.IsInt)
                    this.user_id = (int)user_idJson;
            }
            if (jsonData.ContainsKey("p")) {
                JsonData tower_daily_prize_timeJson = ((JsonData)jsonData)["p"];
                if (tower_daily_prize_timeJson.IsInt)
                    this.tower_daily_prize_time = (int)tower_daily_prize_timeJson;
            }
            return true;
        }

        public string EncodeToString() {
            JsonWriter jsonWriter = new JsonWriter();
            EncodeToJson(jsonWriter);
            return jsonWriter.ToString();
        }

        /// <summary>
        /// Parsing and decoding exceptions are logged and reported as false.
        /// </summary>
        public bool DecodeFromString(string msg) {
            try {
                JsonData jsonData = JsonMapper.ToObject(msg);
                return DecodeFromJson(jsonData);
            } catch (Exception e) {
                MyLogger.LogError(e.ToString());
            }
            return false;
        }

        public void RandFillSelf() {
            this.user_id = ProtocolHelper.GetRandNumber();
            this.tower_daily_prize_time = ProtocolHelper.GetRandNumber();
        }

        public void ResetMsg() {
            this.user_id = 0;
            this.tower_daily_prize_time = 0;
        }

        /// <summary>
        /// Empty because this record has no list to trim, though EncodeToJson still calls it before
        /// writing.
        /// </summary>
        public void VerifyFieldLength() {
        }
    }
}
