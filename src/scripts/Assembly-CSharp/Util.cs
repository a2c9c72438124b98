using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.AI;
using NetIOLayer;

public class Util
{
	public const float FloatScaller = 1000f;

	public static string GetVersion()
	{
		return Application.version;
	}

	public static void ShowTypeName(object obj)
	{
		Debug.Log(obj.GetType().Name);
	}

	public static void ResetParticle(GameObject obj)
	{
		ParticleSystem[] componentsInChildren = obj.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].Clear();
		}
	}

	public static List<string> LoadAssetSequence(LevelStartor.EDomain domain)
	{
		return LoadAssetSequence("StreamSequence_" + domain);
	}

	private static List<string> LoadAssetSequence(string name)
	{
		TextAsset textAsset = Resources.Load<TextAsset>(name);
		if (textAsset != null)
		{
			string[] array = textAsset.text.Split('\n');
			List<string> list = new List<string>();
			string[] array2 = array;
			foreach (string text in array2)
			{
				list.Add(text.Trim().ToLower());
			}
			return list;
		}
		return null;
	}

	public static string GetBigVersion(string version)
	{
		int num = version.LastIndexOf('.');
		return version.Substring(0, num);
	}

	public static string GetSmallVersion(string version)
	{
		int num = version.LastIndexOf('.');
		return version.Substring(num + 1);
	}

	public static void CallAndroid(string funcName, params object[] paramList)
	{
		if (IsEditor())
		{
			return;
		}
		try
		{
			Debug.Log("CallAndroid:" + funcName);
			AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.pelmeto.yxlr.MainActivity");
			AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("instance");
			if (androidJavaObject != null)
			{
				androidJavaObject.Call(funcName, paramList);
			}
		}
		catch (Exception ex)
		{
			Debug.LogError(ex);
		}
	}

	public static T CallAndroid<T>(string funcName, params object[] paramList)
	{
		if (IsEditor())
		{
			return default(T);
		}
		try
		{
			Debug.Log("CallAndroid:" + funcName);
			AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.pelmeto.yxlr.MainActivity");
			AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("instance");
			if (androidJavaObject != null)
			{
				return androidJavaObject.Call<T>(funcName, paramList);
			}
		}
		catch (Exception ex)
		{
			Debug.LogError(ex);
		}
		return default(T);
	}

	public static void InstallApk(string path)
	{
		if (IsEditor())
		{
			return;
		}
		try
		{
			Debug.Log("android InstallApk:" + path);
			AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.pelmeto.yxlr.MainActivity");
			AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("instance");
			if (androidJavaObject != null)
			{
				androidJavaObject.Call("installAPK", path);
			}
		}
		catch (Exception ex)
		{
			Debug.LogError(ex);
		}
	}

	public static void InvokeApp(string appBundleID)
	{
		if (IsEditor())
		{
			return;
		}
		try
		{
			Debug.Log("android InvokeApp:" + appBundleID);
			AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.pelmeto.yxlr.MainActivity");
			AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("instance");
			if (androidJavaObject != null)
			{
				androidJavaObject.Call("invokeApp", appBundleID);
			}
		}
		catch (Exception ex)
		{
			Debug.LogError(ex);
		}
	}

	public static bool IsAppInstalled(string appBundleID)
	{
		if (IsEditor())
		{
			return false;
		}
		try
		{
			Debug.Log("android IsAppInstalled:" + appBundleID);
			AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.pelmeto.yxlr.MainActivity");
			AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("instance");
			if (androidJavaObject != null)
			{
				return androidJavaObject.Call<bool>("checkApp", appBundleID);
			}
			return false;
		}
		catch (Exception ex)
		{
			Debug.LogError(ex);
			return false;
		}
	}

	public static void CalcFileSizeAndMd5(MD5CryptoServiceProvider mMd5Provider, string fileName, ref int size, ref string md5)
	{
		try
		{
			byte[] array = File.ReadAllBytes(fileName);
			md5 = CalcFileMd5(mMd5Provider, array);
			size = array.Length;
		}
		catch (IOException ex)
		{
			Debug.LogError(ex);
		}
	}

	public static string CalcFileMd5(MD5CryptoServiceProvider mMd5Provider, byte[] bytes)
	{
		byte[] buffer = mMd5Provider.ComputeHash(bytes);
		return BitConverter.ToString(buffer).Replace("-", "");
	}

	public static Color HexToColor(string hex)
	{
		if (hex.StartsWith("#"))
		{
			hex = hex.Substring(1, hex.Length - 1);
		}
		byte result = 0;
		if (hex.Length >= 2)
		{
			byte.TryParse(hex.Substring(0, 2), NumberStyles.HexNumber, null, out result);
		}
		byte result2 = 0;
		if (hex.Length >= 4)
		{
			byte.TryParse(hex.Substring(2, 2), NumberStyles.HexNumber, null, out result2);
		}
		byte result3 = 0;
		if (hex.Length >= 6)
		{
			byte.TryParse(hex.Substring(4, 2), NumberStyles.HexNumber, null, out result3);
		}
		byte result4;
		float a = 1f;
		if (hex.Length >= 8)
		{
			byte.TryParse(hex.Substring(6, 2), NumberStyles.HexNumber, null, out result4);
			a = (float)result4 / 255f;
		}
		float r = (float)result / 255f;
		float g = (float)result2 / 255f;
		float b = (float)result3 / 255f;
		return new Color(r, g, b, a);
	}

	public static string InsertNewLine(string msg)
	{
		string text = "";
		string[] array = msg.Split(new char[3] { '，', '。', '；' });
		for (int i = 0; i < array.Length; i++)
		{
			text += array[i];
			if (i < array.Length - 1)
			{
				text += "\n";
			}
		}
		return text;
	}

	public static bool StringContains(string str, string token)
	{
		return str.Contains(token);
	}

	public static bool FindNextPos(Vector3 from, Vector3 dir, ref Vector3 target)
	{
		dir.y = 0f;
		if (NavMesh.Raycast(from, from + dir * 1000f, out var hit, 16777215))
		{
			if (hit.normal.magnitude == 0f && VecDis(hit.position, Vector3.zero) > 0.01f && NavMesh.FindClosestEdge(from, out hit, 16777215))
			{
				from += hit.normal * 0.01f;
			}
			target = hit.position;
			if (Vector3.Distance(from, target) < 0.2f)
			{
				Vector3 normal = hit.normal;
				normal.y = 0f;
				Vector3 vector = Vector3.ProjectOnPlane(dir, normal);
				vector.y = 0f;
				vector.Normalize();
				if (NavMesh.Raycast(from, from + vector * 1000f, out hit, 16777215))
				{
					target = hit.position;
					return true;
				}
				return false;
			}
			return true;
		}
		return false;
	}

	public static bool IsBitSetOpened(EGuidePointBit bit)
	{
		if (SingletonObject<DataCenterPlayerInfo>.Get() != null)
		{
			return ProtocolHelper.Int32TestBit(SingletonObject<DataCenterPlayerInfo>.Get().bitset.value, (int)bit);
		}
		return false;
	}

	public static void SetResolution(bool isHigh)
	{
		if (Constant.DeviceScreenWidth >= 1080 && !IsPC())
		{
			if (isHigh)
			{
				SetResolution(Constant.DeviceScreenWidth, Constant.DeviceScreenHeight);
			}
			else
			{
				SetResolution(Constant.DeviceScreenWidth * 3 / 4, Constant.DeviceScreenHeight * 3 / 4);
			}
		}
	}

	public static void SetResolution(int w, int h)
	{
		Screen.SetResolution(w, h, true);
	}

	public static bool IsMobile()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			return Application.platform == RuntimePlatform.IPhonePlayer;
		}
		return true;
	}

	public static bool IsClientSettingMobile()
	{
		if (Constant.clientSetting.device != EPlatform.android)
		{
			return Constant.clientSetting.device == EPlatform.ios;
		}
		return true;
	}

	public static bool IsEditorAssetLoader()
	{
		if (SingletonObject<StreamMgr>.Get() != null)
		{
			return IsEditor();
		}
		return false;
	}

	public static bool IsEditor()
	{
		if (Application.platform != RuntimePlatform.WindowsEditor)
		{
			return Application.platform == RuntimePlatform.OSXEditor;
		}
		return true;
	}

	public static bool IsPC()
	{
		if (Application.platform != RuntimePlatform.WindowsPlayer)
		{
			return Application.platform == RuntimePlatform.OSXPlayer;
		}
		return true;
	}

	public static void SetPause(bool f)
	{
		if (f)
		{
			SingletonObject<LevelStartor>.Get().pauseCount++;
		}
		else
		{
			SingletonObject<LevelStartor>.Get().pauseCount--;
		}
		if (SingletonObject<LevelStartor>.Get().pauseCount > 0)
		{
			Net.Get().SendCF_PVP_PauseFight_Cmd();
			SingletonObject<LevelStartor>.Get().isPaused.value = true;
		}
		else
		{
			Net.Get().SendCF_PVP_ResumeFight_Cmd();
			SingletonObject<LevelStartor>.Get().isPaused.value = false;
		}
	}

	public static string DeviceUID()
	{
		return ProtocolHelper.MD5Service(SystemInfo.deviceUniqueIdentifier);
	}

	public static int GetAgentId()
	{
		return Constant.clientSetting.agentID;
	}

	public static DevicePlatformType GetDevicePlatformType()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return DevicePlatformType.IOS;
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			return DevicePlatformType.Android;
		}
		return DevicePlatformType.PC;
	}

	public static bool IsWidgetVisible(UIWidget widget)
	{
		if (SingletonObject<UI>.Get().uiCamera != null)
		{
			Vector3 val = SingletonObject<UI>.Get().uiCamera.WorldToScreenPoint(((Component)widget).transform.position);
			if (val.x >= 0f && val.x < (float)Screen.width && val.y >= 0f && val.y < (float)Screen.height)
			{
				return true;
			}
			return false;
		}
		return true;
	}

	public static string ColorToHex(Color c)
	{
		return ColorUtility.ToHtmlStringRGB(c);
	}

	public static void SortWidgets(GameObject root)
	{
	}

	public static bool FloatEqual(float a, float b)
	{
		return Mathf.Approximately(a, b);
	}

	public static float FloatPrecision(float v, int n)
	{
		return (float)Math.Round(v, n);
	}

	public static string FloatToString(float v)
	{
		string text = v.ToString("F2");
		if (text.EndsWith(".00"))
		{
			text = text.Replace(".00", "");
		}
		else if (text.EndsWith("0"))
		{
			text = text.Remove(text.Length - 1);
		}
		return text;
	}

	public static EActorState ActorSkillToState(EActorSkill skillIndex)
	{
		return (EActorState)(skillIndex + 4);
	}

	public static EActorSkill ActorStateToSkill(EActorState state)
	{
		if (state == EActorState.Skill0)
		{
			return EActorSkill.Skill0;
		}
		if (state == EActorState.Skill1)
		{
			return EActorSkill.Skill1;
		}
		if (state == EActorState.Skill2)
		{
			return EActorSkill.Skill2;
		}
		if (state == EActorState.Skill3)
		{
			return EActorSkill.Skill3;
		}
		if (state == EActorState.Skill4)
		{
			return EActorSkill.Skill4;
		}
		if (state == EActorState.Skill5)
		{
			return EActorSkill.Skill5;
		}
		if (state == EActorState.Skill6)
		{
			return EActorSkill.Skill6;
		}
		return EActorSkill.Null;
	}

	public void mergerCombine(GameObject ori, GameObject tar)
	{
		Component[] components = ori.GetComponents<MeshFilter>();
		Component[] components2 = tar.GetComponents<MeshFilter>();
		MeshFilter[] array = new MeshFilter[components.Length + components2.Length];
		components.CopyTo(array, 0);
		components2.CopyTo(array, components.Length);
		CombineInstance[] array2 = new CombineInstance[array.Length];
		for (int i = 0; i < array.Length; i++)
		{
			array2[i].mesh = array[i].sharedMesh;
			array2[i].transform = ((Component)array[i]).transform.localToWorldMatrix;
		}
		((Component)ori.transform).GetComponent<MeshFilter>().mesh = new Mesh();
		((Component)ori.transform).GetComponent<MeshFilter>().mesh.indexFormat = UnityEngine.Rendering.IndexFormat.UInt32;
		((Component)ori.transform).GetComponent<MeshFilter>().mesh.CombineMeshes(array2);
	}

	public static void TurnTo(Transform center, Vector3 pos)
	{
		Vector3 val = pos - center.position;
		val.y = 0f;
		val.Normalize();
		if (val.magnitude > 0f)
		{
			center.forward = val;
		}
	}

	public static void TurnToNegative(Transform center, Vector3 pos)
	{
		TurnTo(center, pos);
		center.forward *= -1f;
	}

	public static void SetXZ(Transform thisTransform, Transform other)
	{
		Vector3 position = other.position;
		position.y = thisTransform.position.y;
		thisTransform.position = position;
	}

	public static bool IsObstacle(Vector3 pos)
	{
		int num = 0;
		NavMeshHit hit;
		while (num < 10)
		{
			if (NavMesh.SamplePosition(pos + Vector3.up * 0.1f * (float)num, out hit, 0.1f, -1))
			{
				return false;
			}
			if (NavMesh.SamplePosition(pos - Vector3.up * 0.1f * (float)num, out hit, 0.1f, -1))
			{
				return false;
			}
			num++;
		}
		return true;
	}

	public static Vector3 RaycastBorder(Vector3 from, Vector3 to)
	{
		if (NavMesh.Raycast(from, to, out var hit, -1))
		{
			return hit.position;
		}
		return to;
	}

	public static Vector3 RandPos(Vector3 center, float radius)
	{
		Vector3 insideUnitSphere = UnityEngine.Random.insideUnitSphere;
		Vector3 result = center + insideUnitSphere * radius;
		result.y = 0f;
		return result;
	}

	public static Vector3 ParaCurve(Vector3 mFrom, Vector3 mMiddle, Vector3 mTo, float w)
	{
		Vector3 val = Vector3.Lerp(mFrom, mMiddle, w);
		Vector3 val2 = Vector3.Lerp(mMiddle, mTo, w);
		return Vector3.Lerp(val, val2, w);
	}

	public static int LocalToNet(float v)
	{
		return (int)(v * 1000f);
	}

	public static float NetToLocal(int v)
	{
		return (float)v / 1000f;
	}

	public static Position LocalToNet(Vector3 vec)
	{
		return new Position
		{
			x = LocalToNet(vec.x),
			y = LocalToNet(vec.z)
		};
	}

	public static Vector3 NetToLocal(Position pos)
	{
		return new Vector3
		{
			x = NetToLocal(pos.x),
			z = NetToLocal(pos.y)
		};
	}

	public static Vector3 WorldToUILocal(Transform transform, Vector3 worldPos)
	{
		Vector3 screenPos = Camera.main.WorldToScreenPoint(worldPos);
		return MouseToUILocal(transform, screenPos);
	}

	public static Vector3 MouseToUILocal(Transform transform, Vector3 screenPos)
	{
		Vector3 val = SingletonObject<UI>.Get().uiCamera.ScreenToWorldPoint(screenPos);
		Vector3 val2 = transform.parent.InverseTransformPoint(val);
		val2.z = 0f;
		return val2;
	}

	public static string TimeStamp()
	{
		return "?timestamp=" + DateTime.Now.Ticks;
	}

	public static string path()
	{
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{
			return "file://" + Application.dataPath + "/StreamingAssets/";
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			return "jar:file://" + Application.dataPath + "!/assets/";
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return "file://" + Application.dataPath + "/Raw/";
		}
		return "file://" + Application.dataPath + "/StreamingAssets/";
	}

	public static float VecDis(Vector3 vec0, Vector3 vec2)
	{
		vec0.y = 0f;
		vec2.y = 0f;
		return (vec2 - vec0).magnitude;
	}

	public static void WriteFile(string path, string name, string msg)
	{
		StreamWriter streamWriter = new FileInfo(path + "//" + name).CreateText();
		streamWriter.WriteLine(msg);
		streamWriter.Close();
		streamWriter.Dispose();
	}

	public static void ReadFile(string path, string name, ref string msg)
	{
		StreamReader streamReader = null;
		try
		{
			streamReader = File.OpenText(path + "//" + name);
		}
		catch (Exception)
		{
			msg = "";
			return;
		}
		msg = streamReader.ReadLine();
		if (msg == null)
		{
			msg = "";
		}
		streamReader.Close();
		streamReader.Dispose();
	}

	public static string ReadTextFile(string path)
	{
		try
		{
			if (File.Exists(path))
			{
				return File.ReadAllText(path);
			}
		}
		catch (Exception ex)
		{
			Debug.LogError(ex);
		}
		return "";
	}

	public static void WriteFile(string path, byte[] bytes)
	{
		try
		{
			FileStream fileStream = new FileStream(path, FileMode.Create);
			fileStream.Write(bytes, 0, bytes.Length);
			fileStream.Close();
		}
		catch (Exception ex)
		{
			Debug.LogError(ex);
		}
	}

	public static void WriteFile(string path, string content)
	{
		try
		{
			File.WriteAllText(path, content);
		}
		catch (Exception ex)
		{
			Debug.LogError(ex);
		}
	}

	public static string Format(string content, params object[] paramList)
	{
		return string.Format(content, paramList);
	}

	public static void TimeFormat(in StringBuilder strBuilder, float _seconds)
	{
		TimeFormat(in strBuilder, (int)_seconds);
	}

	public static void TimeFormat(in StringBuilder strBuilder, int _seconds)
	{
		if (_seconds < 0)
		{
			_seconds = 0;
		}
		int num = _seconds / 3600;
		int num2 = _seconds % 3600;
		int num3 = num2 / 60;
		int num4 = num2 % 60;
		if (num > 0)
		{
			if (num >= 10)
			{
				strBuilder.Append(num);
			}
			else
			{
				strBuilder.Append("0");
				strBuilder.Append(num);
			}
		}
		else
		{
			strBuilder.Append("00");
		}
		strBuilder.Append(":");
		if (num3 > 0)
		{
			if (num3 >= 10)
			{
				strBuilder.Append(num3);
			}
			else
			{
				strBuilder.Append("0");
				strBuilder.Append(num3);
			}
		}
		else
		{
			strBuilder.Append("00");
		}
		strBuilder.Append(":");
		if (num4 > 0)
		{
			if (num4 >= 10)
			{
				strBuilder.Append(num4);
				return;
			}
			strBuilder.Append("0");
			strBuilder.Append(num4);
		}
		else
		{
			strBuilder.Append("00");
		}
	}

	public static string GetSignStr(EAppName appName)
	{
		string text = (DateTime.Now.Hour * 10 + DateTime.Now.Minute / 10).ToString();
		Debug.Log(text);
		string text2 = text + appName;
		Debug.Log(text2);
		string text3 = ProtocolHelper.MD5Service(text2);
		Debug.Log(text3);
		return text3;
	}

	public static string GetTimeLeft(int leftSeconds)
	{
		int num = leftSeconds - GateHelper.GetServerUTCTime();
		if (num <= 0)
		{
			return "0";
		}
		if (num > 86400)
		{
			int num2 = num / 86400;
			int num3 = num % 86400 / 3600;
			if (num3 > 0)
			{
				return num2 + "天" + num3 + "小时";
			}
			return num2 + "天";
		}
		StringBuilder strBuilder = new StringBuilder();
		TimeFormat(in strBuilder, num);
		return strBuilder.ToString();
	}

	public static string GetDayTimeLeft()
	{
		DateTime dateTime = DateTime.Parse(DateTime.Now.ToShortDateString() + " 23:59:59");
		DateTime now = DateTime.Now;
		TimeSpan timeSpan = default(TimeSpan);
		timeSpan = dateTime - now;
		return DateTime.Parse(timeSpan.ToString()).ToString("HH:mm:ss");
	}

	public static int GetTodayWeekNumber()
	{
		double value = Convert.ToDouble(GateHelper.GetServerUTCTime());
		DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(value);
		if (dateTime.DayOfWeek == DayOfWeek.Sunday)
		{
			return 7;
		}
		return (int)dateTime.DayOfWeek;
	}

	public static int SortByNameAsInt(Transform a, Transform b)
	{
		return int.Parse(((UnityEngine.Object)a).name) - int.Parse(((UnityEngine.Object)b).name);
	}

	public static string GetPartiallyHiddenText(string originalText, int showHeadAmount, int showTailAmount)
	{
		if (originalText.Length <= showHeadAmount + showTailAmount)
		{
			return originalText;
		}
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < originalText.Length; i++)
		{
			if (i < showHeadAmount || i >= originalText.Length - showTailAmount)
			{
				stringBuilder.Append(originalText[i]);
			}
			else
			{
				stringBuilder.Append("*");
			}
		}
		return stringBuilder.ToString();
	}

	public static void StartProcess(string path, string cmd)
	{
		try
		{
			System.Diagnostics.Process.Start(path, cmd);
		}
		catch (Exception message)
		{
			Debug.Log(message);
		}
	}

	public static KeyCode StringToKeyCode(string keyCode)
	{
		if (keyCode.CompareTo("A") == 0 || keyCode.CompareTo("a") == 0)
		{
			return KeyCode.A;
		}
		if (keyCode.CompareTo("B") == 0 || keyCode.CompareTo("b") == 0)
		{
			return KeyCode.B;
		}
		if (keyCode.CompareTo("C") == 0 || keyCode.CompareTo("c") == 0)
		{
			return KeyCode.C;
		}
		if (keyCode.CompareTo("D") == 0 || keyCode.CompareTo("d") == 0)
		{
			return KeyCode.D;
		}
		if (keyCode.CompareTo("E") == 0 || keyCode.CompareTo("e") == 0)
		{
			return KeyCode.E;
		}
		if (keyCode.CompareTo("F") == 0 || keyCode.CompareTo("f") == 0)
		{
			return KeyCode.F;
		}
		if (keyCode.CompareTo("G") == 0 || keyCode.CompareTo("g") == 0)
		{
			return KeyCode.G;
		}
		if (keyCode.CompareTo("H") == 0 || keyCode.CompareTo("h") == 0)
		{
			return KeyCode.H;
		}
		if (keyCode.CompareTo("I") == 0 || keyCode.CompareTo("i") == 0)
		{
			return KeyCode.I;
		}
		if (keyCode.CompareTo("J") == 0 || keyCode.CompareTo("j") == 0)
		{
			return KeyCode.J;
		}
		if (keyCode.CompareTo("K") == 0 || keyCode.CompareTo("k") == 0)
		{
			return KeyCode.K;
		}
		if (keyCode.CompareTo("L") == 0 || keyCode.CompareTo("l") == 0)
		{
			return KeyCode.L;
		}
		if (keyCode.CompareTo("M") == 0 || keyCode.CompareTo("m") == 0)
		{
			return KeyCode.M;
		}
		if (keyCode.CompareTo("N") == 0 || keyCode.CompareTo("n") == 0)
		{
			return KeyCode.N;
		}
		if (keyCode.CompareTo("O") == 0 || keyCode.CompareTo("o") == 0)
		{
			return KeyCode.O;
		}
		if (keyCode.CompareTo("P") == 0 || keyCode.CompareTo("p") == 0)
		{
			return KeyCode.P;
		}
		if (keyCode.CompareTo("Q") == 0 || keyCode.CompareTo("q") == 0)
		{
			return KeyCode.Q;
		}
		if (keyCode.CompareTo("R") == 0 || keyCode.CompareTo("r") == 0)
		{
			return KeyCode.R;
		}
		if (keyCode.CompareTo("S") == 0 || keyCode.CompareTo("s") == 0)
		{
			return KeyCode.S;
		}
		if (keyCode.CompareTo("T") == 0 || keyCode.CompareTo("t") == 0)
		{
			return KeyCode.T;
		}
		if (keyCode.CompareTo("U") == 0 || keyCode.CompareTo("u") == 0)
		{
			return KeyCode.U;
		}
		if (keyCode.CompareTo("V") == 0 || keyCode.CompareTo("v") == 0)
		{
			return KeyCode.V;
		}
		if (keyCode.CompareTo("W") == 0 || keyCode.CompareTo("w") == 0)
		{
			return KeyCode.W;
		}
		if (keyCode.CompareTo("X") == 0 || keyCode.CompareTo("x") == 0)
		{
			return KeyCode.X;
		}
		if (keyCode.CompareTo("Y") == 0 || keyCode.CompareTo("y") == 0)
		{
			return KeyCode.Y;
		}
		if (keyCode.CompareTo("Z") == 0 || keyCode.CompareTo("z") == 0)
		{
			return KeyCode.Z;
		}
		if (keyCode.CompareTo("Up") == 0)
		{
			return KeyCode.UpArrow;
		}
		if (keyCode.CompareTo("Down") == 0)
		{
			return KeyCode.DownArrow;
		}
		if (keyCode.CompareTo("Left") == 0)
		{
			return KeyCode.LeftArrow;
		}
		if (keyCode.CompareTo("Right") == 0)
		{
			return KeyCode.RightArrow;
		}
		if (keyCode.CompareTo("0") == 0)
		{
			return KeyCode.Alpha0;
		}
		if (keyCode.CompareTo("1") == 0)
		{
			return KeyCode.Alpha1;
		}
		if (keyCode.CompareTo("2") == 0)
		{
			return KeyCode.Alpha2;
		}
		if (keyCode.CompareTo("3") == 0)
		{
			return KeyCode.Alpha3;
		}
		if (keyCode.CompareTo("4") == 0)
		{
			return KeyCode.Alpha4;
		}
		if (keyCode.CompareTo("5") == 0)
		{
			return KeyCode.Alpha5;
		}
		if (keyCode.CompareTo("6") == 0)
		{
			return KeyCode.Alpha6;
		}
		if (keyCode.CompareTo("7") == 0)
		{
			return KeyCode.Alpha7;
		}
		if (keyCode.CompareTo("8") == 0)
		{
			return KeyCode.Alpha8;
		}
		if (keyCode.CompareTo("9") == 0)
		{
			return KeyCode.Alpha9;
		}
		if (keyCode.CompareTo("F1") == 0)
		{
			return KeyCode.F1;
		}
		if (keyCode.CompareTo("F2") == 0)
		{
			return KeyCode.F2;
		}
		if (keyCode.CompareTo("F3") == 0)
		{
			return KeyCode.F3;
		}
		if (keyCode.CompareTo("F4") == 0)
		{
			return KeyCode.F4;
		}
		if (keyCode.CompareTo("F5") == 0)
		{
			return KeyCode.F5;
		}
		if (keyCode.CompareTo("F6") == 0)
		{
			return KeyCode.F6;
		}
		if (keyCode.CompareTo("F7") == 0)
		{
			return KeyCode.F7;
		}
		if (keyCode.CompareTo("F8") == 0)
		{
			return KeyCode.F8;
		}
		if (keyCode.CompareTo("F9") == 0)
		{
			return KeyCode.F9;
		}
		if (keyCode.CompareTo("F10") == 0)
		{
			return KeyCode.F10;
		}
		if (keyCode.CompareTo("F11") == 0)
		{
			return KeyCode.F11;
		}
		if (keyCode.CompareTo("F12") == 0)
		{
			return KeyCode.F12;
		}
		if (keyCode.CompareTo("F13") == 0)
		{
			return KeyCode.F13;
		}
		if (keyCode.CompareTo("F14") == 0)
		{
			return KeyCode.F14;
		}
		if (keyCode.CompareTo("F15") == 0)
		{
			return KeyCode.F15;
		}
		Debug.LogError("Unknown StringToKeyCode: " + keyCode);
		return KeyCode.None;
	}

	public static string KeyCodeToString(KeyCode keyCode)
	{
		string result = "";
		switch (keyCode)
		{
		case KeyCode.A:
			result = "A";
			break;
		case KeyCode.B:
			result = "B";
			break;
		case KeyCode.C:
			result = "C";
			break;
		case KeyCode.D:
			result = "D";
			break;
		case KeyCode.E:
			result = "E";
			break;
		case KeyCode.F:
			result = "F";
			break;
		case KeyCode.G:
			result = "G";
			break;
		case KeyCode.H:
			result = "H";
			break;
		case KeyCode.I:
			result = "I";
			break;
		case KeyCode.J:
			result = "J";
			break;
		case KeyCode.K:
			result = "K";
			break;
		case KeyCode.L:
			result = "L";
			break;
		case KeyCode.M:
			result = "M";
			break;
		case KeyCode.N:
			result = "N";
			break;
		case KeyCode.O:
			result = "O";
			break;
		case KeyCode.P:
			result = "P";
			break;
		case KeyCode.Q:
			result = "Q";
			break;
		case KeyCode.R:
			result = "R";
			break;
		case KeyCode.S:
			result = "S";
			break;
		case KeyCode.T:
			result = "T";
			break;
		case KeyCode.U:
			result = "U";
			break;
		case KeyCode.V:
			result = "V";
			break;
		case KeyCode.W:
			result = "W";
			break;
		case KeyCode.X:
			result = "X";
			break;
		case KeyCode.Y:
			result = "Y";
			break;
		case KeyCode.Z:
			result = "Z";
			break;
		case KeyCode.UpArrow:
			result = "Up";
			break;
		case KeyCode.DownArrow:
			result = "Down";
			break;
		case KeyCode.LeftArrow:
			result = "Left";
			break;
		case KeyCode.RightArrow:
			result = "Right";
			break;
		case KeyCode.Alpha0:
			result = "0";
			break;
		case KeyCode.Alpha1:
			result = "1";
			break;
		case KeyCode.Alpha2:
			result = "2";
			break;
		case KeyCode.Alpha3:
			result = "3";
			break;
		case KeyCode.Alpha4:
			result = "4";
			break;
		case KeyCode.Alpha5:
			result = "5";
			break;
		case KeyCode.Alpha6:
			result = "6";
			break;
		case KeyCode.Alpha7:
			result = "7";
			break;
		case KeyCode.Alpha8:
			result = "8";
			break;
		case KeyCode.Alpha9:
			result = "9";
			break;
		case KeyCode.F1:
			result = "F1";
			break;
		case KeyCode.F2:
			result = "F2";
			break;
		case KeyCode.F3:
			result = "F3";
			break;
		case KeyCode.F4:
			result = "F4";
			break;
		case KeyCode.F5:
			result = "F5";
			break;
		case KeyCode.F6:
			result = "F6";
			break;
		case KeyCode.F7:
			result = "F7";
			break;
		case KeyCode.F8:
			result = "F8";
			break;
		case KeyCode.F9:
			result = "F9";
			break;
		case KeyCode.F10:
			result = "F10";
			break;
		case KeyCode.F11:
			result = "F11";
			break;
		case KeyCode.F12:
			result = "F12";
			break;
		case KeyCode.F13:
			result = "F13";
			break;
		case KeyCode.F14:
			result = "F14";
			break;
		case KeyCode.F15:
			result = "F15";
			break;
		default:
			Debug.LogError("Unknown KeyCodeToString: " + keyCode);
			break;
		}
		return result;
	}

	public static DateTime UtcSecondsToDateTime(double sec)
	{
		DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		return dateTime.AddSeconds(sec);
	}

	public static double DateTimeToUtcSeconds(DateTime date)
	{
		return date.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
	}
}
