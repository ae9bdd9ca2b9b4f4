/*
 * One shop cell: Init fills the icon, the price, the lock overlay and the selected mark from a
 * ShopItemData, and a click routes to UIWindowShop. UIWindowShop calls Init right after
 * instantiating the prefab, so itemData is set before Start wires the button. Locked items go to
 * the buy flow and unlocked ones to selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShopItem : MonoBehaviour {

    public Image icon;
    public Text txtPrice;
    public Image imgSelected;
    public GameObject lockObj;

    public ShopItemData itemData;


    public void Init(ShopItemData item_data)
    {
        itemData = item_data;

        icon.sprite = ConfigManager.LoadShopItemUI(itemData);
        txtPrice.text = itemData.itemPrice.ToString();
        // The lock overlay shows only for items that are not yet unlocked.
        lockObj.SetActive(!itemData.isUnlocked);
        

        // check selected
        bool isToSel = false;
        // The item is marked as selected when its key equals the stored selection for its own
        // category; a category outside these three leaves it unmarked.
        switch(itemData.itemCategory)
        {
            case EShopItemCategory.SliceFX:
                isToSel = ConfigManager.selItemSliceFX == itemData.itemKey;
                break;
            case EShopItemCategory.Chain:
                isToSel = ConfigManager.selItemChain == itemData.itemKey;
                break;
            case EShopItemCategory.Plate:
                isToSel = ConfigManager.selItemPlate == itemData.itemKey;
                break;
        }
        imgSelected.gameObject.SetActive(isToSel);
    }

    public void Start()
    {
        // The listener is added in code, so the prefab's Button must not also call BtnOnClick, or
        // each click would run it twice.
        GetComponent<Button>().onClick.AddListener(BtnOnClick);
    }

    public void BtnOnClick()
    {
        // No click sound here for locked items because BuyShopItem plays it itself.
        if (!itemData.isUnlocked)
        {
            UIWindowShop.Instance.BuyShopItem(itemData);
        }
        else
        {
            UIWindowShop.Instance.SelectShopItem(itemData);

            SoundController.Instance.PlaySound(ESoundFX.Click);
        }
    }

}
