using System.Collections.Generic;
using UnityEngine;
using GameDataEditor;

/// <summary>
/// Fills the first-purchase panel: one item (Resources "FirstPurchaseItem") per offer, one offer per
/// real-money unlock item (it has a purchaseId) that is not the discounted twin of another.
/// </summary>
public class FirstPurchaseFill : MonoBehaviour
{
    public SelectType1 selectType1;
    public FirstPurchaseControl control;

    public void CreateItems()
    {
        List<GDEUnLockItemData> all = GDEDataExtensions.GetDataList<GDEUnLockItemData>();
        foreach (GDEUnLockItemData data in all)
        {
            if (string.IsNullOrEmpty(data.purchaseId) || all.Exists(other => other.firstPurchaseUnlock == data.Key))
            {
                continue;
            }
            GameObject go = (GameObject)Instantiate(Resources.Load("FirstPurchaseItem"));
            FirstPurchaseItem item = go.GetComponent<FirstPurchaseItem>();
            item.FillInfo(data);
            item.purchaseReward.AddListener(() => control.FistPurchase(item));
            selectType1.AddItem(go);
        }
    }
}
