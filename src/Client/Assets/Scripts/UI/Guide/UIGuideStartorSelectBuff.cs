/*
 * Keeps every base default: always ready, never completed, and no actions.
 */
using UnityEngine;

public class UIGuideStartorSelectBuff : UIGuideStartor
{

}
