/*
 * A record of schema "Item" (GDEItemData minus GDE and Data); each property goes to GDEDataManager
 * under Key on every get and set, so the object holds nothing but its key.
 */
using UnityEngine;

namespace GameDataEditor
{
    /// <summary>
    /// A paint or a wheel; unLockItem.itemType tells which ("Paint" or "Wheel").
    /// </summary>
    public class GDEItemData : GDEDataBase, IGDEPropertyIsunlock, IGDEPropertyPaintcolor, IGDEPropertyIcon, IGDEPropertyUnLockItem
    {
        public bool isunlock
        {
            get { return GDEDataManager.GetBool(Key, "isunlock"); }
            set { GDEDataManager.SetBool(Key, "isunlock", value); }
        }

        public Color paintcolor
        {
            get { return GDEDataManager.GetColor(Key, "paintcolor"); }
            set { GDEDataManager.SetColor(Key, "paintcolor", value); }
        }

        public string icon
        {
            get { return GDEDataManager.GetString(Key, "icon"); }
            set { GDEDataManager.SetString(Key, "icon", value); }
        }

        /// <summary>
        /// Main.Owned compares this key with an offer's key, so once isunlock is set here that
        /// offer stops being available.
        /// </summary>
        public GDEUnLockItemData unLockItem
        {
            get { return GetRef<GDEUnLockItemData>("unLockItem"); }
            set { SetRef("unLockItem", value); }
        }
    }
}
