/*
 * Static helpers shared across the game client: platform checks and calls into the Android host
 * activity, navmesh movement queries, conversion between game floats or vectors and integer
 * network units, colour, text and time formatting, key-name mapping, and small file reads and
 * writes. Apart from mergerCombine, every method is static and keeps no state of its own. Shared
 * state is only read from or changed on singletons: the level starter, the UI, player data, the
 * stream manager and the client settings. SetPause is the one method with a calling rule, because
 * its pause count must be balanced by paired true and false calls. LocalToNet/NetToLocal and
 * StringToKeyCode/KeyCodeToString each form inverse pairs.
 */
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
	/// <summary>
	/// Scale between game-space floats and integer network units. LocalToNet multiplies by it and
	/// truncates, and NetToLocal divides, so about three decimal places survive a round trip.
	/// </summary>
	public const float FloatScaller = 1000f;

	public static string GetVersion()
	{
		return Application.version;
	}

	/// <summary>
	/// Logs only the runtime type's short name, without its namespace. A null argument throws
	/// before anything is logged.
	/// </summary>
	public static void ShowTypeName(object obj)
	{
		Debug.Log(obj.GetType().Name);
	}

	/// <summary>
	/// Clear removes particles that are already alive, but the systems stay in whatever play state
	/// they were in. The search includes obj itself and its inactive children.
	/// </summary>
	public static void ResetParticle(GameObject obj)
	{
		ParticleSystem[] particles = obj.GetComponentsInChildren<ParticleSystem>();
		for (int i = 0; i < particles.Length; i++)
		{
			particles[i].Clear();
		}
	}

	/// <summary>
	/// The resource name is built from the enum member's name, so renaming a domain member also
	/// changes which text asset is loaded.
	/// </summary>
	public static List<string> LoadAssetSequence(LevelStartor.EDomain domain)
	{
		return LoadAssetSequence("StreamSequence_" + domain);
	}

	/// <summary>
	/// Returns null when the resource is missing, and callers must handle that. Every line is kept
	/// after trimming and lower-casing, so a trailing newline adds a final empty entry. Trimming
	/// also removes the '\r' left behind by CRLF files.
	/// </summary>
	private static List<string> LoadAssetSequence(string name)
	{
		TextAsset textAsset = Resources.Load<TextAsset>(name);
		if (textAsset != null)
		{
			string[] lines = textAsset.text.Split('\n');
			List<string> sequence = new List<string>();
			foreach (string line in lines)
			{
				sequence.Add(line.Trim().ToLower());
			}
			return sequence;
		}
		return null;
	}

	/// <summary>
	/// Drops the last dot and everything after it, so "1.2.3" gives "1.2". A version with no dot
	/// makes LastIndexOf return -1, and Substring(0, -1) throws.
	/// </summary>
	public static string GetBigVersion(string version)
	{
		int lastDotIndex = version.LastIndexOf('.');
		return version.Substring(0, lastDotIndex);
	}

	/// <summary>
	/// Keeps only the text after the last dot, so "1.2.3" gives "3". A version with no dot is
	/// returned whole, because the start index becomes 0.
	/// </summary>
	public static string GetSmallVersion(string version)
	{
		int lastDotIndex = version.LastIndexOf('.');
		return version.Substring(lastDotIndex + 1);
	}

	/// <summary>
	/// The editor has no Java runtime, so the call is skipped there. On device the method looks up
	/// the activity's static "instance" field each time. A null instance silently does nothing, and
	/// any exception from the bridge is logged and swallowed.
	/// </summary>
	public static void CallAndroid(string funcName, params object[] paramList)
	{
		if (IsEditor())
		{
			return;
		}
		try
		{
			Debug.Log("CallAndroid:" + funcName);
			AndroidJavaClass mainActivityClass = new AndroidJavaClass("com.pelmeto.yxlr.MainActivity");
			AndroidJavaObject mainActivity = mainActivityClass.GetStatic<AndroidJavaObject>("instance");
			if (mainActivity != null)
			{
				mainActivity.Call(funcName, paramList);
			}
		}
		catch (Exception ex)
		{
			Debug.LogError(ex);
		}
	}

	/// <summary>
	/// Returns default(T) in three cases: in the editor, when the activity instance is null, or
	/// when the bridge throws. Callers therefore cannot tell a failure from a real default result.
	/// </summary>
	public static T CallAndroid<T>(string funcName, params object[] paramList)
	{
		if (IsEditor())
		{
			return default(T);
		}
		try
		{
			Debug.Log("CallAndroid:" + funcName);
			AndroidJavaClass mainActivityClass = new AndroidJavaClass("com.pelmeto.yxlr.MainActivity");
			AndroidJavaObject mainActivity = mainActivityClass.GetStatic<AndroidJavaObject>("instance");
			if (mainActivity != null)
			{
				return mainActivity.Call<T>(funcName, paramList);
			}
		}
		catch (Exception ex)
		{
			Debug.LogError(ex);
		}
		return default(T);
	}

	/// <summary>
	/// Sends the path to the Java-side "installAPK" method. As in CallAndroid, the editor is
	/// skipped and errors are only logged.
	/// </summary>
	public static void InstallApk(string path)
	{
		if (IsEditor())
		{
			return;
		}
		try
		{
			Debug.Log("android InstallApk:" + path);
			AndroidJavaClass mainActivityClass = new AndroidJavaClass("com.pelmeto.yxlr.MainActivity");
			AndroidJavaObject mainActivity = mainActivityClass.GetStatic<AndroidJavaObject>("instance");
			if (mainActivity != null)
			{
				mainActivity.Call("installAPK", path);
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
			AndroidJavaClass mainActivityClass = new AndroidJavaClass("com.pelmeto.yxlr.MainActivity");
			AndroidJavaObject mainActivity = mainActivityClass.GetStatic<AndroidJavaObject>("instance");
			if (mainActivity != null)
			{
				mainActivity.Call("invokeApp", appBundleID);
			}
		}
		catch (Exception ex)
		{
			Debug.LogError(ex);
		}
	}

	/// <summary>
	/// Returns false in the editor, when no activity instance exists, or on any exception. A false
	/// result therefore does not prove that the app is missing.
	/// </summary>
	public static bool IsAppInstalled(string appBundleID)
	{
		if (IsEditor())
		{
			return false;
		}
		try
		{
			Debug.Log("android IsAppInstalled:" + appBundleID);
			AndroidJavaClass mainActivityClass = new AndroidJavaClass("com.pelmeto.yxlr.MainActivity");
			AndroidJavaObject mainActivity = mainActivityClass.GetStatic<AndroidJavaObject>("instance");
			if (mainActivity != null)
			{
				return mainActivity.Call<bool>("checkApp", appBundleID);
			}
			return false;
		}
		catch (Exception ex)
		{
			Debug.LogError(ex);
			return false;
		}
	}

	/// <summary>
	/// size and md5 are changed only after the whole file has been read and hashed. On an
	/// IOException both keep the values the caller passed in. Exceptions that do not derive from
	/// IOException, such as UnauthorizedAccessException, are not caught and propagate.
	/// </summary>
	public static void CalcFileSizeAndMd5(MD5CryptoServiceProvider mMd5Provider, string fileName, ref int size, ref string md5)
	{
		try
		{
			byte[] fileBytes = File.ReadAllBytes(fileName);
			md5 = CalcFileMd5(mMd5Provider, fileBytes);
			size = fileBytes.Length;
		}
		catch (IOException ex)
		{
			Debug.LogError(ex);
		}
	}

	/// <summary>
	/// Produces upper-case hex with the dashes removed, for example "9E107D9D..." in place of
	/// "9E-10-7D-9D-...". The provider's ComputeHash is reusable, so one instance can serve many
	/// calls.
	/// </summary>
	public static string CalcFileMd5(MD5CryptoServiceProvider mMd5Provider, byte[] bytes)
	{
		byte[] hash = mMd5Provider.ComputeHash(bytes);
		return BitConverter.ToString(hash).Replace("-", "");
	}

	/// <summary>
	/// Channels are read in pairs, in RR GG BB AA order, with an optional leading '#'. Missing or
	/// unparsable pairs become 0, except alpha, which defaults to 1. For example, "#FF8000" gives
	/// r=1, g=128/255≈0.502, b=0, a=1. A 3-character string such as "FFF" parses only red.
	/// </summary>
	public static Color HexToColor(string hex)
	{
		if (hex.StartsWith("#"))
		{
			hex = hex.Substring(1, hex.Length - 1);
		}
		byte redByte = 0;
		if (hex.Length >= 2)
		{
			// On failure TryParse sets the out value to 0, so bad hex digits give black channels
			// rather than an exception.
			byte.TryParse(hex.Substring(0, 2), NumberStyles.HexNumber, null, out redByte);
		}
		byte greenByte = 0;
		if (hex.Length >= 4)
		{
			byte.TryParse(hex.Substring(2, 2), NumberStyles.HexNumber, null, out greenByte);
		}
		byte blueByte = 0;
		if (hex.Length >= 6)
		{
			byte.TryParse(hex.Substring(4, 2), NumberStyles.HexNumber, null, out blueByte);
		}
		byte alphaByte;
		float a = 1f;
		if (hex.Length >= 8)
		{
			byte.TryParse(hex.Substring(6, 2), NumberStyles.HexNumber, null, out alphaByte);
			a = alphaByte / 255f;
		}
		float r = redByte / 255f;
		float g = greenByte / 255f;
		float b = blueByte / 255f;
		return new Color(r, g, b, a);
	}

	/// <summary>
	/// Splits on the full-width comma, full stop and semicolon. Each of those characters is dropped
	/// and replaced by a line break. For example, "a，b。" becomes "a\nb\n", because the trailing
	/// mark leaves an empty last segment.
	/// </summary>
	public static string InsertNewLine(string msg)
	{
		string result = "";
		string[] segments = msg.Split(new char[3] { '，', '。', '；' });
		for (int i = 0; i < segments.Length; i++)
		{
			result += segments[i];
			if (i < segments.Length - 1)
			{
				result += "\n";
			}
		}
		return result;
	}

	public static bool StringContains(string str, string token)
	{
		return str.Contains(token);
	}

	/// <summary>
	/// Finds where a horizontal move from `from` along dir is stopped by the navmesh boundary,
	/// using a 1000-unit probe. It returns false with target unchanged when nothing blocks the
	/// probe. If the stop point is within 0.2 units, it instead slides along the wall and takes the
	/// second probe's stop point.
	/// </summary>
	public static bool FindNextPos(Vector3 from, Vector3 dir, ref Vector3 target)
	{
		// The vertical part of dir is dropped, so only horizontal movement is probed.
		dir.y = 0f;
		if (NavMesh.Raycast(from, from + dir * 1000f, out var hit, 16777215))
		{
			// A zero normal with a non-origin hit is treated as a degenerate hit. In that case the
			// closest edge is queried, and the call replaces hit, so target becomes that edge
			// point and the start is nudged 0.01 along its normal.
			if (hit.normal.magnitude == 0f && VecDis(hit.position, Vector3.zero) > 0.01f && NavMesh.FindClosestEdge(from, out hit, 16777215))
			{
				from += hit.normal * 0.01f;
			}
			target = hit.position;
			// Vector3.Distance includes height, unlike VecDis, so the 0.2 threshold is measured in
			// 3D.
			if (Vector3.Distance(from, target) < 0.2f)
			{
				Vector3 normal = hit.normal;
				normal.y = 0f;
				// Projecting dir onto the wall's plane, with the normal flattened first, keeps
				// only the part of the motion that runs along the wall. Without this step the
				// second probe would hit the same wall at once.
				Vector3 slideDir = Vector3.ProjectOnPlane(dir, normal);
				slideDir.y = 0f;
				slideDir.Normalize();
				if (NavMesh.Raycast(from, from + slideDir * 1000f, out hit, 16777215))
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

	/// <summary>
	/// Tests bit number (int)bit of the player's bitset through ProtocolHelper. It returns false
	/// whenever player data is not yet available.
	/// </summary>
	public static bool IsBitSetOpened(EGuidePointBit bit)
	{
		if (SingletonObject<DataCenterPlayerInfo>.Get() != null)
		{
			return ProtocolHelper.Int32TestBit(SingletonObject<DataCenterPlayerInfo>.Get().bitset.value, (int)bit);
		}
		return false;
	}

	/// <summary>
	/// Changes resolution only on screens at least 1080 wide that are not desktop players. The low
	/// setting uses integer three-quarters, so 1080x2340 becomes 810x1755.
	/// </summary>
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
		// Always requests fullscreen mode.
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

	/// <summary>
	/// Reads the configured device from client settings rather than the actual runtime platform, so
	/// it can differ from IsMobile.
	/// </summary>
	public static bool IsClientSettingMobile()
	{
		if (Constant.clientSetting.device != EPlatform.android)
		{
			return Constant.clientSetting.device == EPlatform.ios;
		}
		return true;
	}

	/// <summary>
	/// True only when a stream manager exists and the code is running in the Windows or macOS
	/// editor.
	/// </summary>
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

	/// <summary>
	/// Pausing is reference-counted on the level starter. Each call adjusts the count by one, then
	/// sends a pause command while the count is positive and a resume command otherwise. A network
	/// command is sent on every call. After pause, pause, resume the count is 1, so that resume
	/// sends another pause. Unpaired calls leave the game stuck paused, or push the count below
	/// zero so that later pauses do not take effect.
	/// </summary>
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
		// Hashes the raw device identifier through ProtocolHelper instead of exposing it directly.
		return ProtocolHelper.MD5Service(SystemInfo.deviceUniqueIdentifier);
	}

	public static int GetAgentId()
	{
		return Constant.clientSetting.agentID;
	}

	/// <summary>
	/// Any platform other than iOS and Android, editors included, is reported as PC.
	/// </summary>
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

	/// <summary>
	/// Only the widget's transform position is tested, not its size, so a widget whose pivot is
	/// just off-screen counts as hidden even if part of it shows. With no UI camera the widget is
	/// assumed to be visible.
	/// </summary>
	public static bool IsWidgetVisible(UIWidget widget)
	{
		if (SingletonObject<UI>.Get().uiCamera != null)
		{
			Vector3 screenPos = SingletonObject<UI>.Get().uiCamera.WorldToScreenPoint(widget.transform.position);
			if (screenPos.x >= 0f && screenPos.x < Screen.width && screenPos.y >= 0f && screenPos.y < Screen.height)
			{
				return true;
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns six hex digits without '#' or alpha, so it can be read back by HexToColor after a
	/// '#' is added or not.
	/// </summary>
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

	/// <summary>
	/// Math.Round on a double uses round-half-to-even by default, and the float is widened first,
	/// so a value that looks like an exact midpoint may round either way.
	/// </summary>
	public static float FloatPrecision(float v, int n)
	{
		return (float)Math.Round(v, n);
	}

	/// <summary>
	/// Formats to two decimals, then drops ".00" or one trailing zero. For example, 2f gives "2",
	/// 1.5f gives "1.5" and 1.25f gives "1.25". The check looks for a literal dot, so it depends on
	/// the current culture's decimal separator.
	/// </summary>
	public static string FloatToString(float v)
	{
		string formatted = v.ToString("F2");
		if (formatted.EndsWith(".00"))
		{
			formatted = formatted.Replace(".00", "");
		}
		else if (formatted.EndsWith("0"))
		{
			formatted = formatted.Remove(formatted.Length - 1);
		}
		return formatted;
	}

	/// <summary>
	/// Shifts the enum's numeric value by 4, so a skill with value 0 maps to the state with value
	/// 4. ActorStateToSkill instead compares names one by one and returns Null for any non-skill
	/// state.
	/// </summary>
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

	/// <summary>
	/// Merges every MeshFilter on ori and on tar (only the objects themselves, not their children)
	/// into one new mesh on ori. Vertices are baked with each filter's localToWorldMatrix. The
	/// combine array is built before ori's mesh is replaced, so ori's original geometry is
	/// included. ori must have a MeshFilter.
	/// </summary>
	public void mergerCombine(GameObject ori, GameObject tar)
	{
		Component[] oriFilters = ori.GetComponents<MeshFilter>();
		Component[] tarFilters = tar.GetComponents<MeshFilter>();
		MeshFilter[] meshFilters = new MeshFilter[oriFilters.Length + tarFilters.Length];
		oriFilters.CopyTo(meshFilters, 0);
		tarFilters.CopyTo(meshFilters, oriFilters.Length);
		CombineInstance[] combine = new CombineInstance[meshFilters.Length];
		for (int i = 0; i < meshFilters.Length; i++)
		{
			combine[i].mesh = meshFilters[i].sharedMesh;
			combine[i].transform = meshFilters[i].transform.localToWorldMatrix;
		}
		ori.transform.GetComponent<MeshFilter>().mesh = new Mesh();
		// 32-bit indices let the merged mesh go beyond 65535 vertices. The index format must be
		// set before CombineMeshes fills the mesh.
		ori.transform.GetComponent<MeshFilter>().mesh.indexFormat = UnityEngine.Rendering.IndexFormat.UInt32;
		ori.transform.GetComponent<MeshFilter>().mesh.CombineMeshes(combine);
	}

	/// <summary>
	/// Turns only around the vertical axis. When pos has the same horizontal position as center,
	/// the normalized direction is zero and the rotation is left unchanged.
	/// </summary>
	public static void TurnTo(Transform center, Vector3 pos)
	{
		Vector3 dir = pos - center.position;
		dir.y = 0f;
		dir.Normalize();
		if (dir.magnitude > 0f)
		{
			center.forward = dir;
		}
	}

	public static void TurnToNegative(Transform center, Vector3 pos)
	{
		TurnTo(center, pos);
		center.forward *= -1f;
	}

	/// <summary>
	/// Copies the other transform's x and z but keeps this transform's own height.
	/// </summary>
	public static void SetXZ(Transform thisTransform, Transform other)
	{
		Vector3 position = other.position;
		position.y = thisTransform.position.y;
		thisTransform.position = position;
	}

	/// <summary>
	/// Samples the navmesh at heights pos, ±0.1, up to ±0.9 with a 0.1 radius across all areas. It
	/// reports an obstacle only when none of the 19 distinct probes finds navmesh. Step 0 probes
	/// pos twice.
	/// </summary>
	public static bool IsObstacle(Vector3 pos)
	{
		int step = 0;
		NavMeshHit hit;
		while (step < 10)
		{
			if (NavMesh.SamplePosition(pos + Vector3.up * 0.1f * step, out hit, 0.1f, -1))
			{
				return false;
			}
			if (NavMesh.SamplePosition(pos - Vector3.up * 0.1f * step, out hit, 0.1f, -1))
			{
				return false;
			}
			step++;
		}
		return true;
	}

	/// <summary>
	/// Returns the first point where the straight path leaves walkable navmesh, or `to` when the
	/// whole segment is walkable.
	/// </summary>
	public static Vector3 RaycastBorder(Vector3 from, Vector3 to)
	{
		if (NavMesh.Raycast(from, to, out var hit, -1))
		{
			return hit.position;
		}
		return to;
	}

	/// <summary>
	/// The sample comes from a unit sphere scaled by radius, and y is then set to 0 in world space,
	/// not to center.y.
	/// </summary>
	public static Vector3 RandPos(Vector3 center, float radius)
	{
		Vector3 insideUnitSphere = UnityEngine.Random.insideUnitSphere;
		Vector3 result = center + insideUnitSphere * radius;
		result.y = 0f;
		return result;
	}

	/// <summary>
	/// Evaluates a quadratic Bezier curve by repeated interpolation. w=0 gives mFrom and w=1 gives
	/// mTo. w=0.5 gives 0.25·mFrom + 0.5·mMiddle + 0.25·mTo, so the curve bends toward mMiddle
	/// without passing through it.
	/// </summary>
	public static Vector3 ParaCurve(Vector3 mFrom, Vector3 mMiddle, Vector3 mTo, float w)
	{
		Vector3 fromToMiddle = Vector3.Lerp(mFrom, mMiddle, w);
		Vector3 middleToTo = Vector3.Lerp(mMiddle, mTo, w);
		return Vector3.Lerp(fromToMiddle, middleToTo, w);
	}

	/// <summary>
	/// The cast truncates toward zero: 1.2345 becomes 1234 and -0.0019 becomes -1, so a round trip
	/// gives 1.234.
	/// </summary>
	public static int LocalToNet(float v)
	{
		return (int)(v * FloatScaller);
	}

	public static float NetToLocal(int v)
	{
		return v / FloatScaller;
	}

	/// <summary>
	/// The ground plane is sent as the network x and y. Local z becomes network y, and height is
	/// dropped.
	/// </summary>
	public static Position LocalToNet(Vector3 vec)
	{
		return new Position
		{
			x = LocalToNet(vec.x),
			y = LocalToNet(vec.z)
		};
	}

	/// <summary>
	/// Height always comes back as 0, whatever it was before LocalToNet.
	/// </summary>
	public static Vector3 NetToLocal(Position pos)
	{
		return new Vector3
		{
			x = NetToLocal(pos.x),
			z = NetToLocal(pos.y)
		};
	}

	/// <summary>
	/// Goes from world space to screen space through the main camera, then back through the UI
	/// camera into the UI parent's space.
	/// </summary>
	public static Vector3 WorldToUILocal(Transform transform, Vector3 worldPos)
	{
		Vector3 screenPos = Camera.main.WorldToScreenPoint(worldPos);
		return MouseToUILocal(transform, screenPos);
	}

	/// <summary>
	/// Works in the coordinate space of transform.parent, so the result can be assigned to
	/// transform.localPosition directly. A transform without a parent throws. z is zeroed to keep
	/// the point on the UI plane.
	/// </summary>
	public static Vector3 MouseToUILocal(Transform transform, Vector3 screenPos)
	{
		Vector3 worldPos = SingletonObject<UI>.Get().uiCamera.ScreenToWorldPoint(screenPos);
		Vector3 localPos = transform.parent.InverseTransformPoint(worldPos);
		localPos.z = 0f;
		return localPos;
	}

	/// <summary>
	/// Returns a query-string fragment whose value is local-time ticks (100 ns units), so
	/// consecutive calls give different strings.
	/// </summary>
	public static string TimeStamp()
	{
		return "?timestamp=" + DateTime.Now.Ticks;
	}

	/// <summary>
	/// Builds the streaming-assets URL root for each platform. Android points inside the package
	/// archive with a jar: URL, and the editor and any other platform use the project's
	/// StreamingAssets folder.
	/// </summary>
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

	/// <summary>
	/// Distance on the horizontal plane only; heights are ignored.
	/// </summary>
	public static float VecDis(Vector3 vec0, Vector3 vec2)
	{
		vec0.y = 0f;
		vec2.y = 0f;
		return (vec2 - vec0).magnitude;
	}

	/// <summary>
	/// CreateText overwrites any existing file. WriteLine adds a line break, so the overload that
	/// takes a name pairs with ReadFile, which reads one line back.
	/// </summary>
	public static void WriteFile(string path, string name, string msg)
	{
		StreamWriter streamWriter = new FileInfo(path + "//" + name).CreateText();
		streamWriter.WriteLine(msg);
		streamWriter.Close();
		streamWriter.Dispose();
	}

	/// <summary>
	/// Reads only the first line. A file that cannot be opened, or an empty file, gives "" instead
	/// of an error.
	/// </summary>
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

	/// <summary>
	/// Returns "" both for a missing file and for a read error, so callers cannot tell these apart
	/// from an empty file.
	/// </summary>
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
			// FileMode.Create truncates an existing file before writing.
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

	/// <summary>
	/// The float overload truncates toward zero before formatting, so 59.9 seconds shows as 59.
	/// </summary>
	public static void TimeFormat(in StringBuilder strBuilder, float _seconds)
	{
		TimeFormat(in strBuilder, (int)_seconds);
	}

	/// <summary>
	/// Writes HH:MM:SS with each field padded to two digits. Negative input is clamped to 0, giving
	/// "00:00:00". For example, 3725 gives 1 hour, remainder 125, 2 minutes and 5 seconds, which is
	/// "01:02:05". Hours are not capped, so 360000 gives "100:00:00".
	/// </summary>
	public static void TimeFormat(in StringBuilder strBuilder, int _seconds)
	{
		if (_seconds < 0)
		{
			_seconds = 0;
		}
		int hours = _seconds / 3600;
		int hourRemainder = _seconds % 3600;
		int minutes = hourRemainder / 60;
		int seconds = hourRemainder % 60;
		if (hours > 0)
		{
			if (hours >= 10)
			{
				strBuilder.Append(hours);
			}
			else
			{
				strBuilder.Append("0");
				strBuilder.Append(hours);
			}
		}
		else
		{
			strBuilder.Append("00");
		}
		strBuilder.Append(":");
		if (minutes > 0)
		{
			if (minutes >= 10)
			{
				strBuilder.Append(minutes);
			}
			else
			{
				strBuilder.Append("0");
				strBuilder.Append(minutes);
			}
		}
		else
		{
			strBuilder.Append("00");
		}
		strBuilder.Append(":");
		if (seconds > 0)
		{
			if (seconds >= 10)
			{
				strBuilder.Append(seconds);
				return;
			}
			strBuilder.Append("0");
			strBuilder.Append(seconds);
		}
		else
		{
			strBuilder.Append("00");
		}
	}

	/// <summary>
	/// The key is hour*10 + minute/10 in local time, so 14:37 gives 143. The signature therefore
	/// changes every ten minutes. It is the MD5 of that key followed by the enum member's name.
	/// Both sides must compute it within the same ten-minute window.
	/// </summary>
	public static string GetSignStr(EAppName appName)
	{
		string timeKey = (DateTime.Now.Hour * 10 + DateTime.Now.Minute / 10).ToString();
		Debug.Log(timeKey);
		string signSource = timeKey + appName;
		Debug.Log(signSource);
		string sign = ProtocolHelper.MD5Service(signSource);
		Debug.Log(sign);
		return sign;
	}

	/// <summary>
	/// leftSeconds is an absolute end time in server UTC seconds, not a duration. More than one day
	/// of remaining time is shown as days plus a day and hour suffix: 90000 seconds gives 1 day 1
	/// hour. Exactly 86400 falls through to "24:00:00".
	/// </summary>
	public static string GetTimeLeft(int leftSeconds)
	{
		int remainSeconds = leftSeconds - GateHelper.GetServerUTCTime();
		if (remainSeconds <= 0)
		{
			return "0";
		}
		if (remainSeconds > 86400)
		{
			int days = remainSeconds / 86400;
			int hours = remainSeconds % 86400 / 3600;
			if (hours > 0)
			{
				return days + "天" + hours + "小时";
			}
			return days + "天";
		}
		StringBuilder strBuilder = new StringBuilder();
		TimeFormat(in strBuilder, remainSeconds);
		return strBuilder.ToString();
	}

	/// <summary>
	/// Measures from now until 23:59:59 today in local time. The TimeSpan text is then parsed back
	/// as a time of day so it can be reformatted as HH:mm:ss.
	/// </summary>
	public static string GetDayTimeLeft()
	{
		DateTime endOfDay = DateTime.Parse(DateTime.Now.ToShortDateString() + " 23:59:59");
		DateTime now = DateTime.Now;
		TimeSpan timeLeft = default(TimeSpan);
		timeLeft = endOfDay - now;
		return DateTime.Parse(timeLeft.ToString()).ToString("HH:mm:ss");
	}

	/// <summary>
	/// Uses server UTC time, not local time. It numbers Monday as 1 through Saturday as 6, and
	/// remaps Sunday from 0 to 7.
	/// </summary>
	public static int GetTodayWeekNumber()
	{
		double serverSeconds = Convert.ToDouble(GateHelper.GetServerUTCTime());
		DateTime serverDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(serverSeconds);
		if (serverDate.DayOfWeek == DayOfWeek.Sunday)
		{
			return 7;
		}
		return (int)serverDate.DayOfWeek;
	}

	/// <summary>
	/// For use as a sort comparison. Every name must parse as an int, or int.Parse throws a
	/// FormatException.
	/// </summary>
	public static int SortByNameAsInt(Transform a, Transform b)
	{
		return int.Parse(a.name) - int.Parse(b.name);
	}

	/// <summary>
	/// Keeps the first showHeadAmount and last showTailAmount characters and masks the rest one
	/// star per character. For example, "abcdefgh" with 2 and 2 gives "ab****gh". Text no longer
	/// than head plus tail is returned unmasked.
	/// </summary>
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

	/// <summary>
	/// Start failures are logged with Debug.Log, not LogError, and are otherwise ignored.
	/// </summary>
	public static void StartProcess(string path, string cmd)
	{
		try
		{
			System.Diagnostics.Process.Start(path, cmd);
		}
		catch (Exception ex)
		{
			Debug.Log(ex);
		}
	}

	/// <summary>
	/// Letters match in either case, but arrow names ("Up", "Down", "Left", "Right") and "F1" to
	/// "F15" must match exactly. The digits map to the top-row Alpha keys. Any other string logs an
	/// error and returns KeyCode.None.
	/// </summary>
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

	/// <summary>
	/// The inverse of StringToKeyCode. Letters come back in upper case, so they round-trip. Keys
	/// outside the supported set log an error and give "".
	/// </summary>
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

	/// <summary>
	/// Adds seconds to the Unix epoch. The result is in UTC, so calling ToLocalTime is needed
	/// before showing it as a local clock time.
	/// </summary>
	public static DateTime UtcSecondsToDateTime(double sec)
	{
		DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		return epoch.AddSeconds(sec);
	}

	/// <summary>
	/// Subtract does not convert between DateTime kinds, so a Local date is measured as if its
	/// clock reading were UTC. Pass a UTC date to get true epoch seconds.
	/// </summary>
	public static double DateTimeToUtcSeconds(DateTime date)
	{
		return date.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
	}
}
