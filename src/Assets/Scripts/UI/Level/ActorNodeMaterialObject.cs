/*
 * Builds the renderer's material list from its own materials plus optional overlays: projected
 * shadow, outline, selection and hit. Each overlay is switched by a public flag. Overlay materials
 * load asynchronously. Until loading ends, UpdateMtrl does nothing and SetAlpha only records the
 * value; both are applied once at the end of LoadMaterial. Callers change the flags and then call
 * UpdateMtrl to rebuild the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActorNodeMaterialObject : ActorSubNode 
{
	public bool isHitted;
	public bool isOutline;
	public bool isProjShadow;
	public bool isSelected;

	Renderer    mRenderer;
	Material    mMtrlDefault;
	Material    mMtrlHitted;
	Material    mMtrlOutline;
	Material    mMtrlProjShadow;
	Material    mMtrlSelected;
	float     	mProjShadowAlphaOrig;
	bool      	mMtrlLoadFinished;
	/// <summary>
	/// A snapshot of the renderer's materials taken in Awake. UpdateMtrl always starts from it, so
	/// overlays never pile up.
	/// </summary>
	List<Material> mMtrlDefaultList = new List<Material>();
	/// <summary>
	/// Kept so an alpha set before loading ends is still applied afterwards.
	/// </summary>
	float        mAlpha = 1f;


	void Awake()
	{
		mRenderer = GetComponent<Renderer>();  
		foreach (Material m in mRenderer.materials)
		{
			mMtrlDefaultList.Add(m);
		}
		if (mRenderer != null)
		{
			mRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			mRenderer.receiveShadows = false;
		}
		LoadMaterial();
	}


	async void LoadMaterial () 
	{
        // When the lobby hero controller exists, the shadow material loaded is "ProjShadowLobby"
        // instead of "ProjShadow".
        string append = SingletonObject<UIHeroController>.Get() != null ? "Lobby" : "";
		
		
		mMtrlDefault    = mRenderer.material;

		mMtrlOutline    = await ResLoader.LoadMaterialAsync("Materials", "ActorOutline");



		mMtrlSelected    = await ResLoader.LoadMaterialAsync("Materials", "ActorSelectedMtrl");

		Material mtrlHit = await ResLoader.LoadMaterialAsync("Materials", "ActorHitMtrl");
		if (mtrlHit != null)
		{
			// Hit and shadow materials are copied so per-actor changes to them do not reach other
			// actors.
			mMtrlHitted = new Material(mtrlHit);
		}
		Material mtrlPS  = await ResLoader.LoadMaterialAsync("Materials", "ProjShadow" + append);
		if (mtrlPS != null)
		{
			mMtrlProjShadow = new Material(mtrlPS);
			mMtrlProjShadow.SetTexture("_MainTex", null);
			mMtrlProjShadow.SetFloat("_LandHeight", 0.05f);
			mProjShadowAlphaOrig = mMtrlProjShadow.GetFloat("_Alpha");
		}
		mMtrlLoadFinished = true;
		
		UpdateMtrl();
		SetAlpha(mAlpha);
	}


	public void UpdateMtrl()
	{
		if (!mMtrlLoadFinished)
		{
			return;
		}

		// The order is defaults, then shadow, outline, selection and hit, so later overlays draw
		// as later material slots.
		List<Material> mtrlList = new List<Material>();
		foreach (Material m in mMtrlDefaultList)
		{
			mtrlList.Add(m);
		}
		if (isProjShadow && mMtrlProjShadow != null)
		{
			mtrlList.Add(mMtrlProjShadow);
		}
		// Objects tagged IgnoreOutline never get the outline even when isOutline is set.
		if (isOutline && mMtrlOutline != null && gameObject.tag!="IgnoreOutline")
		{
			mtrlList.Add(mMtrlOutline);
        } 
		if (isSelected && mMtrlSelected != null)
		{
			mtrlList.Add(mMtrlSelected);
		}
		if (isHitted && mMtrlHitted != null)
		{
			mtrlList.Add(mMtrlHitted);
		}

		mRenderer.materials = mtrlList.ToArray();

    }


	public void SetAlpha(float a)
	{
		mAlpha = a;

		if (!mMtrlLoadFinished)
		{
			return;
		}
		if (mMtrlDefault != null)
		{
			mMtrlDefault.SetFloat("_Alpha", a);
			mMtrlDefault.SetFloat("_ActorAlpha", a);
		}
		if (mMtrlProjShadow != null)
		{
			// The shadow keeps its own base alpha scaled by a. For example, a base of 0.6 with a =
			// 0.5 gives 0.3.
			mMtrlProjShadow.SetFloat("_Alpha", a * mProjShadowAlphaOrig);
		}
	}


	void Update()
	{
		// Outside the Battle domain the shadow's land height follows the actor's y each frame. In
		// battle it stays at the 0.05 set when loading.
		if (mMtrlProjShadow != null)
			if(SingletonObject<LevelStartor>.Get().domain != LevelStartor.EDomain.Battle)
			{			
				mMtrlProjShadow.SetFloat("_LandHeight", actor.GetPos().y);
			}
	}

}
