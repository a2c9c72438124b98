/*
 * Switches one price display between three modes: a plain price, a struck-through original beside
 * a discounted price, or a free marker. Each label reference is optional and is skipped when
 * unassigned. Each mode hides the labels that belong to the other modes, so the previous state
 * does not stay on screen.
 */
using UnityEngine;

public class UIPrice : MonoBehaviour 
{
    public UILabel normalLabel;

	public UILabel originalLabel;

	public UILabel discountLabel;

	public GameObject freeLabel;

	public void SetPrice(string price)
	{
        if (normalLabel != null)
        {
            normalLabel.gameObject.SetActive(true);
            normalLabel.text = price;
        }
        if (freeLabel != null)
        {
            freeLabel.SetActive(false);
        }
        if (originalLabel != null)
        {
            originalLabel.gameObject.SetActive(false);
        }
        if (discountLabel != null)
        {
            discountLabel.gameObject.SetActive(false);
        }
    }

	public void SetFree()
	{
		// Every direct child is hidden, not just the assigned labels. freeLabel is switched on
		// afterwards, which matters when it is itself one of those children.
		foreach(Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }
		if ( freeLabel != null ) { freeLabel.gameObject.SetActive( true ); }
	}

	public void SetPriceWithDiscount(string originalPrice, string discountPrice)
	{
        // Equal strings mean there is no real discount, so the plain display is used. This is a
        // text comparison, so "10" and "10.0" count as different prices.
        if (discountPrice == originalPrice)
        {
            this.SetPrice(discountPrice);
            return;
        }
        if (normalLabel != null)
        {
            normalLabel.gameObject.SetActive(false);
        }
        if (freeLabel != null)
        {
            freeLabel.SetActive(false);
        }
        if (originalLabel != null)
        {
            originalLabel.gameObject.SetActive(true);
            originalLabel.text = string.Format("[s]原价{0}[/s]",originalPrice);
        }
        if (discountLabel != null)
        {
            discountLabel.gameObject.SetActive(true);
            discountLabel.text = discountPrice;
        }
    }
}
