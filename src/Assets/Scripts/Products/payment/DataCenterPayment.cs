/*
 * Queues pending payment orders and, once Start runs as a coroutine, asks the server about every
 * queued order once a second until RemoveOrder drops it. Orders stay in insertion order, so
 * GetTopOrder returns the oldest order still pending, or null when none are queued.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NetIOLayer;

public class DataCenterPayment : SingletonObject<DataCenterPayment>
{
    private List<DataPayOrder> mOrderList = new List<DataPayOrder>();

    public DataPayOrder GetTopOrder()
    {
        if (mOrderList.Count > 0)
        {
            return mOrderList[0];
        }
        return null;
    }

    public DataPayOrder AddOrder(int goodID, string orderID, EPayType pay_type, string rcCode)
    {
        var data = new DataPayOrder();
        data.shopID = goodID;
        data.order = orderID;
        data.payType = pay_type;
        data.rcCode = rcCode;

        mOrderList.Add(data);
        return data;
    }

    private IEnumerator Start()
    {
        // One WaitForSecondsRealtime instance is reused for every loop. Because it counts real
        // time, polling keeps its one-second pace even when Time.timeScale is 0.
        var waitForSecond = new WaitForSecondsRealtime(1.0f);
        while (true)
        {
            yield return waitForSecond;
            foreach (DataPayOrder order in mOrderList)
            {
                Net.Get().SendCG_Pay_PollOrder_Cmd(order.order);
            }
        }
    }

    public DataPayOrder FindOrder(string id)
    {
        foreach (var order in mOrderList)
        {
            if (order.order == id)
            {
                return order;
            }
        }
        return null;
    }

    public void RemoveOrder(DataPayOrder order)
    {
        mOrderList.Remove(order);
    }
}
