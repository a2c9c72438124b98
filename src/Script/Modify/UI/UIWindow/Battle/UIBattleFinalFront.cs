/*
 * Base class for result-screen front panels. Every frame it counts mLeftSeconds down, writes the
 * whole seconds to the label and reports them through OnCountDownUpdate. It also reveals the
 * button widget and the click-to-hide layer. mLeftSeconds starts at 0, so without a subclass
 * setting it the first frame already reports -1.
 */
using DG.Tweening;
using HedgehogTeam.EasyTouch;
using NetIOLayer;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

public class UIBattleFinalFront : MonoBehaviour
{
    public GameObject clickHide;
    public UIPanel panel;
    public UILabel labelLeftSeconds;
    public UIWidget buttonsWidget;
    protected float mLeftSeconds;

    private UIWindow window;
	public UIWindow GetWindow()
	{
		if (window == null)
		{
			// Looks up the nearest parent UIWindow on the first call and caches it.
			window = GetComponentInParent<UIWindow>();
		}
		return window;
	}

    protected bool mUpdateCountdown = true;

    void Awake()
    {
        // clickHide stays hidden until ShowButtons or ShowClickHide turns it on.
        if (clickHide != null)
        {
            clickHide.SetActive(false);
        }
    }

    protected virtual void Update()
	{
		if (mUpdateCountdown)
		{
			mLeftSeconds -= Time.deltaTime;
			if (mLeftSeconds >= 0)
			{
				// For example, 4.7 seconds left shows 4 and passes 4 to the hook.
				int n = Mathf.FloorToInt(mLeftSeconds);
				labelLeftSeconds.text = string.Format("{0}秒后自动关闭", n);
				OnCountDownUpdate(n);
				return;
			}
			// Once the time is below zero, the label is cleared and -1 is passed every frame for
			// as long as mUpdateCountdown is true.
			labelLeftSeconds.text = "";
			OnCountDownUpdate(-1);
		}
	}

    protected virtual void OnCountDownUpdate(int n)
    {

    }

    public void ShowButtons()
    {
        if (buttonsWidget != null)
        {
            buttonsWidget.gameObject.SetActive(true);
            buttonsWidget.alpha = 0;
            // Fades in from alpha 0 to 1 over one second with no delay.
            TweenAlpha.Begin(buttonsWidget.gameObject, 1, 1, 0);
        }
		ShowClickHide();
    }

    public virtual void ShowClickHide()
    {
        if (clickHide != null)
        {
			clickHide.SetActive(true);
        }
    }

    public void HideButtons()
    {
        if (buttonsWidget != null)
        {
            buttonsWidget.gameObject.SetActive(false);
        }
    }
}
