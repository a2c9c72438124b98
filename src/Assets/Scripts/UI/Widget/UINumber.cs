/*
 * Draws a number with sprites named after digits. From 10 up, the tens sprite is shown, e.g. 47
 * sets "4" and "7", and then the table re-lays them out.
 */
using UnityEngine;

public class UINumber : MonoBehaviour 
{
    public UISprite numberTen;
    public UISprite numberSprite;

    public UITable table;

    public void SetProperty(int n)
    {
        numberTen.gameObject.SetActive(n >= 10);
        if(n<10)
            numberSprite.spriteName = n.ToString();
        else
        {
            numberTen.spriteName = (n / 10).ToString();
            numberSprite.spriteName = (n%10).ToString();
        }
        table.repositionNow = true;
    }
}
