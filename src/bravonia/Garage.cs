/*
 * Sets up the garage's three scrollers from the game data and keeps the shown bike model, paint
 * colour and wheel icon in step with the player's picks. Awake loads the car list and splits the
 * items into paints and wheels. Start hands each scroller its cell count and cell maker, builds
 * the cells, and shows the first entry of each list. After that, the drag-end calls and the
 * ChangeColor and ChangeWheel notifications change what is shown, and the FreashPage notification
 * rebuilds every cell.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using EnhancedUI.EnhancedScroller;

namespace bravonia
{
    /// <summary>
    /// The garage: scrollers of bikes, paints and wheels, and the bike on show with the chosen paint
    /// and wheel. A choice is shown whether it is owned or not; the cells sell the locked ones.
    /// </summary>
    public class Garage : MonoBehaviour
    {
        public List<GDECarData> cars;
        public List<GDEItemData> paints;
        public List<GDEItemData> wheels;

        public EnhancedScroller carScroller;
        public EnhancedScroller paintScroller;
        public EnhancedScroller wheelScroller;

        public BuyCarItemView carCellPrefab;
        public CarItemsView paintCellPrefab;
        public CarItemsView wheelCellPrefab;

        // The choice on show.
        public GDECarData nowCar;
        public GDEItemData nowPaint;
        public GDEItemData nowWheel;

        /// <summary>One display model per car, in the order of cars; only the chosen one is active.</summary>
        public List<GameObject> carModels = new List<GameObject>();
        public Renderer paintRenderer;
        public Image wheelView;

        void Awake()
        {
            cars = GDEDataExtensions.GetDataList<GDECarData>();
            List<GDEItemData> items = GDEDataExtensions.GetDataList<GDEItemData>();
            // An item goes to paints or wheels only when its item type key matches, so items of
            // other types appear in neither scroller.
            paints = items.FindAll(item => item.unLockItem.itemType.Key == GDEItemTypeDataKeys.Paint.ToString());
            wheels = items.FindAll(item => item.unLockItem.itemType.Key == GDEItemTypeDataKeys.Wheel.ToString());
        }

        void Start()
        {
            NotificationCenter.DefaultCenter.AddObserver(this, "ChangeColor");
            NotificationCenter.DefaultCenter.AddObserver(this, "ChangeWheel");
            // A shop purchase (FirstPurchaseControl.RewardItem) may unlock a bike.
            NotificationCenter.DefaultCenter.AddObserver(this, "FreashPage");

            // The count and the cell maker must be set before FreashPage reloads the scrollers,
            // since reloading asks for both.
            carScroller.getNumberOfCells = () => cars.Count;
            carScroller.getCellView = index =>
            {
                BuyCarItemView cell = Instantiate(carCellPrefab);
                cell.name = "Cell" + index;
                cell.garage = this;
                cell.number = index;
                cell.SetData(cars[index]);
                return cell;
            };
            paintScroller.getNumberOfCells = () => paints.Count;
            paintScroller.getCellView = index => MakeItemCell(paintCellPrefab, paints, index);
            wheelScroller.getNumberOfCells = () => wheels.Count;
            wheelScroller.getCellView = index => MakeItemCell(wheelCellPrefab, wheels, index);
            // Builds the cells after all three scrollers are set up; the FreashPage notification
            // later repeats this so cells show bikes unlocked by a purchase.
            FreashPage();

            // Shows the first entry of each list, so an empty cars, paints or wheels list throws
            // here.
            BuyCarDragEnd(0);
            PaintDragEnd(0);
            WheelDragEnd(0);
        }

        CarItemsView MakeItemCell(CarItemsView prefab, List<GDEItemData> list, int index)
        {
            CarItemsView cell = Instantiate(prefab);
            // Cells are named by index, as the EnhancedScroller demos name their cell views.
            cell.name = "Cell" + index;
            cell.garage = this;
            cell.number = index;
            cell.SetData(list[index]);
            return cell;
        }

        void FreashPage()
        {
            carScroller.ReloadData();
            paintScroller.ReloadData();
            wheelScroller.ReloadData();
        }

        public void BuyCarDragEnd(int number)
        {
            // The index must be valid for cars. carModels must follow the same order, so with
            // three models, number 2 leaves only the third model active; an index past the last
            // model hides every model.
            nowCar = cars[number];
            for (int i = 0; i < carModels.Count; i++)
            {
                carModels[i].SetActive(i == number);
            }
        }

        public void PaintDragEnd(int number)
        {
            ShowPaint(paints[number]);
        }

        public void WheelDragEnd(int number)
        {
            ShowWheel(wheels[number]);
        }

        void ShowPaint(GDEItemData paint)
        {
            nowPaint = paint;
            // Renderer.material gives this renderer its own copy of the material, so the colour
            // change does not touch the shared asset.
            paintRenderer.material.color = paint.paintcolor;
        }

        void ShowWheel(GDEItemData wheel)
        {
            nowWheel = wheel;
            // The data holds only the icon name, so the "Icon/" folder is added here; a name with
            // no matching sprite gives a null sprite.
            wheelView.sprite = Resources.Load<Sprite>("Icon/" + wheel.icon);
        }

        void ChangeColor(Notification notification)
        {
            // The notification must be sent by a CarItemsView, or this cast throws; that cell's
            // data becomes the paint on show.
            ShowPaint(((CarItemsView)notification.sender)._data);
        }

        void ChangeWheel(Notification notification)
        {
            ShowWheel(((CarItemsView)notification.sender)._data);
        }
    }
}
