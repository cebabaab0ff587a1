/*
 * A record of schema "SceneData"; Main counts it as owned, like cars and items, once isunlock is
 * set and unLockItem names the offer.
 */
namespace GameDataEditor
{
    public class GDESceneDataData : GDEDataBase, IGDEPropertyIsunlock, IGDEPropertyUnLockItem
    {
        public bool isunlock
        {
            get { return GDEDataManager.GetBool(Key, "isunlock"); }
            set { GDEDataManager.SetBool(Key, "isunlock", value); }
        }

        public GDEUnLockItemData unLockItem
        {
            get { return GetRef<GDEUnLockItemData>("unLockItem"); }
            set { SetRef("unLockItem", value); }
        }
    }
}
