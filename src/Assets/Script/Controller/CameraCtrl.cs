/*
 * Controls the scene camera. On start it stacks extra cameras for actors and the boss over the
 * scene camera, reads the play area from a box named CameraRegion and applies the configured field
 * of view to every camera. It can hand the view to another camera slot behind a black screen, or
 * switch from following the player to a close focus on them. It keeps the scene camera's depth
 * texture on while water or any registered object needs it. The follow, post-effect and shake
 * nodes are added in Awake, so they exist before Start runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraCtrl : SingletonObject<CameraCtrl>
{
    /// <summary>
    /// The values double as camera depth: the scene renders first at -2, actors at -1 and the boss
    /// last at 0, each clearing only depth so it draws over the one before.
    /// </summary>
    enum ECameraType
    {        
        Scene = -2,
        Actor = -1,
        Boss = 0,
    }

    Actor mFollowActor;
    public Actor followActor
    {
        get { return mFollowActor; }
    }

    [HideInInspector]
    public Camera followCameraSlot;
    [HideInInspector]
    public GameObject cameraHeatEffect;

    [HideInInspector]
    public ConfigCameraRegion cameraRegion;
    [HideInInspector]
    public CameraNodeFollowPlayer nodeFollowPlayer;
    [HideInInspector]
    public CameraNodeFocusPlayer nodeFocusPlayer;
    [HideInInspector]
    public CameraNodePostEffect nodePostEffect;
    [HideInInspector]
    public CameraNodeShake nodeShake;

    [HideInInspector]
    public Camera cameraActor;
    [HideInInspector]
    public Camera cameraNPCLit;
    [HideInInspector]
    public Camera cameraScene;
    [HideInInspector]
    public Camera cameraBoss;

    [HideInInspector]
    public float defaultFov;
        
    /// <summary>
    /// Every camera that SetFov updates, filled by CreateCameras.
    /// </summary>
    List<Camera> mCameras = new List<Camera>();

    AudioSource mAudioSource;

    Coroutine mCoSetFollowCameraSlot;

    protected override void Awake()
    {
        base.Awake();

        mAudioSource = GetComponent<AudioSource>();

        nodeFollowPlayer = this.gameObject.AddComponent<CameraNodeFollowPlayer>();
        nodePostEffect = this.gameObject.AddComponent<CameraNodePostEffect>();        
        nodeShake = this.gameObject.AddComponent<CameraNodeShake>(); 
    }

    void Start()
    {
        CreateCameras();

        GameObject region = GameObject.Find("CameraRegion");
        if (region != null)
        {
            BoxCollider box = region.GetComponent<BoxCollider>();
            if(box != null)
            {                
                cameraRegion = new ConfigCameraRegion();
                // Bounds are the center plus or minus half the box size: position x 10 and size x
                // 20 give 0 to 20.
                cameraRegion.mXMin = box.transform.position.x - box.size.x * 0.5f;
                cameraRegion.mXMax = box.transform.position.x + box.size.x * 0.5f;
                cameraRegion.mZMin = box.transform.position.z - box.size.z * 0.5f;
                cameraRegion.mZMax = box.transform.position.z + box.size.z * 0.5f;                
            }
        }

        SetDefaultFov();
    }

    public void SetDefaultFov()
    {
        // CameraFov is read from local params, with 55 passed as the default.
        int fov = SingletonObject<Config>.Get().local_param.GetParamValue("CameraFov", 55);
        SetFov(fov);
    }

    public void SetFov(float fov)
    {
        foreach (Camera cam in mCameras)
        {
            cam.fieldOfView = fov;
        }
    }

    public void PauseBGM()
    {
        if (mAudioSource != null)
        {
            mAudioSource.Pause();
        }
    }

    public void FocusSelf()
    {
        // The player is turned toward the camera before the focus node takes over.
        SingletonObject<ActorMgr>.Get().selfActor.TurnToTargetPos(this.transform.position);
                
        nodeFollowPlayer.enabled = false;
        
        nodeFocusPlayer = this.gameObject.AddComponent<CameraNodeFocusPlayer>();
        // Starts from the follow node's current look point and offset and moves to offset
        // (0,1.8,3) over 0.01 seconds, almost at once.
        nodeFocusPlayer.SetFocus(nodeFollowPlayer.realLookAt, 
            nodeFollowPlayer.realOffset,
            new Vector3(0, 3, 5) * 0.6f,
            0.01f);

        SingletonObject<ActorMgr>.Get().RemoveAllMonster();
    }

    public void SetFollowPlayer(Actor actor)
    {
        if (actor != null)
        {
            mFollowActor = actor;
            nodeFollowPlayer.SetOrientation();            
        }
    }

    public void SetFollowCameraSlot(Camera cam)
    {
        // Nothing to do when clearing a slot the camera is not parented to.
        if(cam == null && transform.parent == null)
        {
            return;
        }

        if(cam == null)
        {
            // Unparented at once so the camera stops riding the old slot during the blackout.
            this.transform.parent = null;
        }
        
        if(mCoSetFollowCameraSlot != null)
        {
            // A newer request cancels one that is still waiting, so the last call wins.
            StopCoroutine(mCoSetFollowCameraSlot);
        }

        mCoSetFollowCameraSlot = StartCoroutine(CoSetFollowCameraSlot(cam));
    }

    IEnumerator CoSetFollowCameraSlot(Camera cam)
    {     
        UIInterface.ShowWindow(EWindow.UIBattleBlackScreen);
        // The half-second wait runs behind the black screen so the swap is hidden.
        yield return new WaitForSeconds(0.5f);                

        // Battle windows show only when returning to the default camera.
        UIInterface.SetBattleWindowsVisible(cam == null);

        followCameraSlot = cam;
                
        if (followCameraSlot != null)
        {   
            this.transform.parent = cam.transform;
            // Reset places the camera exactly at the slot, and the slot's field of view is then
            // copied to all cameras.
            MonoExtension.Reset(this.transform);
            SetFov(followCameraSlot.fieldOfView);            
        }
        else
        {            
            this.transform.parent = null;
            SetDefaultFov();
        }
        
        mCoSetFollowCameraSlot = null;
    }

    #region Cameras    
    Camera NewCamera(Camera cameraFrom, ECameraType cameraType)
    {
        Camera cam = new GameObject(cameraType.ToString())
        {
            transform =
            {
                parent = this.transform,
                localPosition = Vector3.zero,
                localRotation = Quaternion.identity,
                localScale = Vector3.one,
            }
        }.AddComponent<Camera>();

        // Copies all settings from the scene camera before depth and clear flags are overridden.
        cam.CopyFrom(cameraFrom);
        cam.depth = (float)cameraType;
        cam.clearFlags = CameraClearFlags.Depth;

        mCameras.Add(cam);

        return cam;
    }

    void CreateCameras()
    {        
        int bossLayer = 1 << LayerMask.NameToLayer("GameBoss");
        int actorLayer = 1 << LayerMask.NameToLayer("Actor");
        int npcLayer = 1 << LayerMask.NameToLayer("NPCLit");
        int effectLayer = 1 << LayerMask.NameToLayer("RPG_Effect");

        this.cameraScene = this.GetComponent<Camera>(); 
        if(cameraScene != null)
        {
            cameraScene.depth = (float)ECameraType.Scene;
            mCameras.Add(cameraScene);
        }

        this.cameraActor = NewCamera(cameraScene, ECameraType.Actor);
        // The actor camera draws actors, effects and NPCLit objects, while the scene camera keeps
        // its own mask.
        cameraActor.cullingMask = actorLayer + effectLayer + npcLayer;

        this.cameraBoss = NewCamera(cameraScene, ECameraType.Boss);
        cameraBoss.cullingMask = bossLayer;

        UpdateCameraDepthTexture();
    }

    HashSet<Object> mNeedCameraDepthTexture = new HashSet<Object>();
    public void AddNeedCameraDepthTextureObject(Object obj)
    {
        // A HashSet, so registering the same object twice counts once and a single Remove clears
        // it.
        mNeedCameraDepthTexture.Add(obj);
        UpdateCameraDepthTexture();
    }

    public void RemoveNeedCameraDepthTextureObject(Object obj)
    {
        mNeedCameraDepthTexture.Remove(obj);
        UpdateCameraDepthTexture();
    }

    public void UpdateCameraDepthTexture()
    {
        if (SceneSetting.Get() != null)
        {
            // The depth texture stays on while the scene has water or at least one object is
            // registered; without a SceneSetting nothing changes.
            if (SceneSetting.Get().haveWater ||
                mNeedCameraDepthTexture.Count > 0)
            {
                cameraScene.depthTextureMode = DepthTextureMode.Depth;
            }
            else
            {
                cameraScene.depthTextureMode = DepthTextureMode.None;
            }
        }
    }
    #endregion
}
