/*
 * Requires a readable and writable int property named outletsPurchaseListOrder.
 */
namespace GameDataEditor
{
    public interface IGDEPropertyOutletsPurchaseListOrder
    {
        int outletsPurchaseListOrder { get; set; }
    }
}
