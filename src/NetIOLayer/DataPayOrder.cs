/*
 * Holds one payment order's shop id, pay type, codes, completion flag and coroutine handle.
 */
using UnityEngine;
using NetIOLayer;

public class DataPayOrder
{
    public int shopID;
    public EPayType payType;
    public string order;
    public string rcCode;
    public bool isComplete;
    public Coroutine coUpdate;
}
