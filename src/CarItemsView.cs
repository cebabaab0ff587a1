/*
 * Shows one wheel or paint option in a scrolling list, and its type decides how it is drawn and
 * which notification and Garage call it makes. Tapping a locked item opens an unlock prompt whose
 * buy and watch answers come back to BuyYes and WatchBuyOk. Each of these unlocks the record,
 * hides the lock and posts the change notification. OnClick_Jump scrolls the tapped cell into
 * place and then reports its number to the Garage.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using bravonia;

public class CarItemsView : EnhancedScrollerCellView
{
    public GDEItemData _data = null;
    public Image view;
    public GameObject lockObj;
    public ItemType type;
    public Garage garage;
    public int number;

    public enum ItemType
    {
        wheel,
        paint,
    }

    private int _number;

    /// <summary>
    /// set this cell data
    /// </summary>
    /// <param name="data"></param>
    public void SetData(GDEItemData data)
    {
        _data = data;
 
        RefreshCellView();
    }

    public override void RefreshCellView()
    {
       
        // The lock overlay shows while the record is not unlocked.
        SetLock(!_data.isunlock);

        if (type == ItemType.paint)
        {
            view.color = _data.paintcolor;
        }
        else
        {
            // Wheel icons are loaded by name from a Resources folder called Icon, then drawn at
            // the sprite's own size and scaled to half.
            view.sprite = Resources.Load<Sprite>("Icon/" + _data.icon);
            view.SetNativeSize();
            view.transform.localScale = new Vector3(0.5f, 0.5f, 0.4f);
        }
    }

    public void SetLock(bool isLock = true)
    {
        lockObj.SetActive(isLock);
    }

    public void OnClick()
    {

        if (_data.isunlock)
        {
            WatchAdToUnlockItem.CloseInfo();
        }
        else
        {
            if (type == ItemType.paint)
            {
                // The last two strings name the BuyYes and WatchBuyOk methods below, so they must
                // be changed together with those method names.
                WatchAdToUnlockItem.AddInfo(gameObject, "Do you wanna unlock this paint?", _data.unLockItem.coin.ToString(), "BuyYes", "WatchBuyOk"); ;
            }
            if (type == ItemType.wheel)
            {
                WatchAdToUnlockItem.AddInfo(gameObject, "Do you wanna unlock this tyre?", _data.unLockItem.coin.ToString(), "BuyYes", "WatchBuyOk");
            }
        }

        // This is posted whether or not the item is unlocked, so locked items also send the
        // selection notification.
        ChangeData();
        
    }

    void ChangeData()
    {
        if (type == ItemType.paint)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeColor");
        }
        if (type == ItemType.wheel)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "ChangeWheel");
        }
    }

    void WatchBuyOk()
    {
        _data.isunlock = true;
        SetLock(false);
        ChangeData();
        MasterAudio.PlaySound("Buy");
    }

    void BuyYes()
    {
        // Pays and unlocks only when Main reports enough money; otherwise an info window is shown
        // that names GoShop and OnClick as its answers.
        if (Main.CheckEnoughtMoney(_data.unLockItem.coin))
        {
            Main.PayMoeny(_data.unLockItem.coin, true);
            _data.isunlock = true;
            SetLock(false);
            ChangeData();
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop", false, "OnClick", string.Empty);  
        }
    }

    void GoShop()
    {
        wSingleton<milaTor.Widget.WidgetManager>.Instance.Push(milaTor.Widget.WidgetName.ShopPanle, true, false, false, false);
    }

    public void OnClick_Jump()
    {
        //move to that position
        int moveNumber = dataIndex - parentEnhancedScroller.centerNumber;

        if (moveNumber < 0)
        {
            moveNumber = dataIndex - parentEnhancedScroller.centerNumber + parentEnhancedScroller.NumberOfCells;
        }

        _number = number;
        parentEnhancedScroller.JumpToDataIndex(moveNumber, 0, 0, true, EnhancedScroller.TweenType.linear, 0.2f, JumpOver);
    }

    public void JumpOver()
    {
        if (type == ItemType.paint)
        {
            garage.PaintDragEnd(_number);
        }
        if (type == ItemType.wheel)
        {
            garage.WheelDragEnd(_number);
        }
    }
}
