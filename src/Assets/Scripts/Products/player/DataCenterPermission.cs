/*
 * Keeps the user's policy agreement and device permission choices and persists each as a 0 or 1
 * integer in PlayerPrefs. Load reads all seven keys into memory, and a missing key counts as
 * false. Each property setter goes through CheckValue, which updates memory and PlayerPrefs only
 * when the value actually changes. Permissions sit in ValueDelegate wrappers that callers can read
 * directly. Policy agreement is a plain field, reported through OnPolicyAgreementChange.
 */
using UnityEngine;

public class DataCenterPermission : SingletonObject<DataCenterPermission>
{
    public ValueDelegate<bool> OnPolicyAgreementChange = new ValueDelegate<bool>();

    public bool AgreedPolicy
    {
        get { return m_agreedPolicy; }
        // OnPolicyAgreementChange is assigned on every set, including sets where CheckValue found
        // no change.
        set { CheckValue(POLICY_KEY, ref m_agreedPolicy, value); OnPolicyAgreementChange.value = value; }
    }
    bool m_agreedPolicy;

    public bool CameraAllowed
    {
        get { return m_cameraAllowed.value; }
        set { CheckValue(CAMERA_KEY, m_cameraAllowed, value); }
    }

    public ValueDelegate<bool> m_cameraAllowed { get; private set; } = new ValueDelegate<bool>();

    public bool GalleryAllowed
    {
        get { return m_galleryAllowed.value; }
        set { CheckValue(Gallery_KEY, m_galleryAllowed, value); }
    }

    public ValueDelegate<bool> m_galleryAllowed { get; private set; } = new ValueDelegate<bool>();

    public bool MicrophoneAllowed
    {
        get { return m_micAllowed.value; }
        set { CheckValue(MIC_KEY, m_micAllowed, value); }
    }

    public ValueDelegate<bool> m_micAllowed { get; private set; } = new ValueDelegate<bool>();

    public bool NotificationAllowed
    {
        get { return m_notiAllowed.value; }
        set { CheckValue(NOTI_KEY, m_notiAllowed, value); }
    }

    public ValueDelegate<bool> m_notiAllowed { get; private set; } = new ValueDelegate<bool>();

    public bool StorageAllowed
    {
        get { return m_storageAllowed.value; }
        set { CheckValue(STORAGE_KEY, m_storageAllowed, value); }
    }

    public ValueDelegate<bool> m_storageAllowed { get; private set; } = new ValueDelegate<bool>();

    public bool DeviceInfoAllowed
    {
        get { return m_deviceAllowed.value; }
        set { CheckValue(DEVICEINFO_KEY, m_deviceAllowed, value); }
    }

    public ValueDelegate<bool> m_deviceAllowed { get; private set; } = new ValueDelegate<bool>();

    const string CAMERA_KEY = "cameraAllowed";
    const string Gallery_KEY = "galleryAllowed";
    const string MIC_KEY = "microphoneAllowed";
    const string NOTI_KEY = "notificationAllowed";
    const string POLICY_KEY = "policyAgreed";
    /// <summary>
    /// Load only finds values saved under this exact spelling, so changing any key string loses the
    /// stored choice.
    /// </summary>
    const string DEVICEINFO_KEY = "diviceInfoAllowed";
    const string STORAGE_KEY = "storageAllowed";

    public void Load()
    {
        m_cameraAllowed.value = GetValue(CAMERA_KEY);
        m_galleryAllowed.value = GetValue(Gallery_KEY);
        m_micAllowed.value = GetValue(MIC_KEY);
        m_notiAllowed.value = GetValue(NOTI_KEY);
        // Assigned to the field directly, so Load does not touch OnPolicyAgreementChange.
        m_agreedPolicy = GetValue(POLICY_KEY);
        m_deviceAllowed.value = GetValue(DEVICEINFO_KEY);
        m_storageAllowed.value = GetValue(STORAGE_KEY);
    }

    /// <summary>
    /// Takes the plain field by ref so it can be updated in place, while the overload below handles
    /// the wrapped permissions.
    /// </summary>
    void CheckValue(string key, ref bool val, bool newVal)
    {
        if (newVal != val)
        {
            val = newVal;
            SetValue(key, newVal);
        }
    }

    void CheckValue(string key, ValueDelegate<bool> val, bool newVal)
    {
        if (newVal != val.value)
        {
            val.value = newVal;
            SetValue(key, newVal);
        }
    }

    void SetValue(string key, bool b)
    {
        int val = b ? 1 : 0;
        PlayerPrefs.SetInt(key, val);
    }

    bool GetValue(string key)
    {
        // A missing key, or any stored value other than 1, reads as false.
        return PlayerPrefs.HasKey(key) && PlayerPrefs.GetInt(key) == 1;
    }
}
