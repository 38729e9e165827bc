/*
 * Drives a tabbed shop screen where skins and karts are bought or equipped and three upgrade
 * tracks are raised one level at a time. All ownership, coin and level data is read from and
 * written to GameData. Clicking an item (SelectButton*) recomputes lock state, highlights the
 * choice, previews it through SkinSetter or UpgradeSetter and sets the shared buy button to Buy,
 * Equip or hidden; the clickBuy* handlers then spend coins or equip, and redraw through the
 * reload* methods. pageSelect holds the open tab and every button update writes to that tab, so
 * clickChangeAba must open the right tab before its items are clicked. Start stores a static
 * instance so UIManager can call shopReload.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour {
	/// <summary>
	/// Indices of the highlighted skin, kart and upgrade, which the clickBuy* handlers act on;
	/// pageSelect is the open tab in abasLoja.
	/// </summary>
	public int skinSelected, kartSelected, upgradeSelected, pageSelect;

	/// <summary>
	/// Skin entries indexed by skin ID; entry 0 is always treated as unlocked, and the others read
	/// their state from GameData.LoadSkinUnlock.
	/// </summary>
	public CharacterData[] skinsPlayer;

	/// <summary>
	/// Kart entries indexed by kart ID, with the same unlock rule: index 0 is free, and the others
	/// read GameData.LoadKartUnlock.
	/// </summary>
	public KartData[] kartsPlayer;

	/// <summary>
	/// Shop tabs; skin names are written to tab 0 and kart names to tab 1, while all buy-button
	/// changes go to the tab at pageSelect.
	/// </summary>
	public Abas[] abasLoja;

	/// <summary>
	/// SelectButtonUpgrade and clickBuyUpgrade map indices 0, 1 and 2 to the motor, gear and tire
	/// levels, but reloadUpgrades finds entries by the names "Motor", "Gear" and "Tire", so index
	/// order and names must agree.
	/// </summary>
	public UpgradesData[] upgrades;

	public Text txtTotalCoins;

	public SkinSetter sSt;

	public UpgradeSetter uSt;

	
	/// <summary>
	/// Background colours for locked and unlocked entries; corSelected overrides both on the
	/// highlighted entry.
	/// </summary>
	[Header("Cores background itens")]
	public Color corLock;
	public Color corUnlock;
	public Color corSelected;
	
	/// <summary>
	/// Buy-button tints for the Buy and Equip states.
	/// </summary>
	[Header("Cores botões")]

	public Color corBotaoBuy;
	public Color corBotaoEquip;

	/// <summary>
	/// Level images show ON for each level already bought and OFF for the rest.
	/// </summary>
	[Header("Sprites Upgrades")]
	public Sprite _sUpgradeON;
	public Sprite _sUpgradeOFF;

	/// <summary>
	/// isUnLock is overwritten from GameData on every reload or selection, so a value set in the
	/// inspector does not last.
	/// </summary>
	[System.Serializable]
	public class CharacterData {
		public string name;
		public int price;
		public Image background;
		public GameObject imgEquiped;
		public GameObject oPrice;
		public GameObject imgCoin;
		public Text txtPrice;
		public bool isUnLock;
		
	}

	/// <summary>
	/// Same fields as CharacterData, used for karts.
	/// </summary>
	[System.Serializable]
	public class KartData {
		public string name;
		public int price;
		public Image background;
		public GameObject imgEquiped;
		public GameObject oPrice;
		public GameObject imgCoin;
		public Text txtPrice;
		public bool isUnLock;
		
	}

	/// <summary>
	/// price is a base price; the amount charged grows with the current level (see
	/// clickBuyUpgrade).
	/// </summary>
	[System.Serializable]
	public class UpgradesData {
		public string name;
		public int price;
		public Image background;
		public GameObject oPrice;
		public GameObject imgCoin;
		public Text txtPrice;
		public Image[] lvls;
	}

	/// <summary>
	/// One tab: its root object, its sub-pages with one button per page (btnAbas must cover every
	/// index of paginas), the tab button, and the shared buy button with its label, tint and name
	/// text.
	/// </summary>
	[System.Serializable]
	public class Abas {
		public GameObject Aba;
		public GameObject[] paginas;
		public Button[] btnAbas;
		public Button btnAba;
		public GameObject btnBuy;
		public Text txtButtonBuy, txtName;
		public Image imgButtonBuy;

	}



	/// <summary>
	/// Set in Start so UIManager can call shopReload when the shop opens.
	/// </summary>
	public static ShopManager instance;
	
	// Use this for initialization
	void Start () {
		instance = this;
		shopReload();
	}

	/// <summary>
	/// Redraws the whole shop from saved data and opens tab 0. skinSelected is loaded before
	/// reloadSkins because that method highlights and names skinsPlayer[skinSelected]. kartSelected
	/// is not reloaded, so the kart highlight stays on the last kart clicked.
	/// </summary>
	public void shopReload () {
		skinsPlayer[skinSelected].imgEquiped.SetActive(true);
		
		skinSelected = GameData.LoadSkinSelect();
		reloadSkins();
		reloadKarts();
		UpdateCoins();
		reloadUpgrades();
		// Opening tab 0 also sets pageSelect and shows its first page.
		clickChangeAba(0);
	}

	public void clickCloseLoja () {

	}

	#region Buttoms
	/// <summary>
	/// Handles a click on a skin. It refreshes lock state and colours for all skins, which clears
	/// the old highlight, then sets the buy button for the clicked skin, highlights it and previews
	/// its texture. skinID must be a valid index into both skinsPlayer and sSt.randomTexture.
	/// </summary>
	public void SelectButtonSkin (int skinID) {
		for (int i = 0; i < skinsPlayer.Length; i++) {
			if (i == 0)
			{
				skinsPlayer[i].isUnLock = true;
				skinsPlayer[i].background.color = corUnlock;
			}
			else if (GameData.LoadSkinUnlock(i) != string.Empty)
			{
				skinsPlayer[i].isUnLock = bool.Parse(GameData.LoadSkinUnlock(i));
				skinsPlayer[i].background.color = corUnlock;
			}
			else if (GameData.LoadSkinUnlock(i) == string.Empty)
			{
				skinsPlayer[i].isUnLock = false; 
				skinsPlayer[i].background.color = corLock;
			}
		}

		// Owned and already equipped hides the button, owned but not equipped shows Equip, and not
		// owned shows Buy. Changes go to abasLoja[pageSelect], so the skin tab must be the open
		// one.
		if (skinsPlayer[skinID].isUnLock)
		{
			if (GameData.LoadSkinSelect() == skinID)
			{
				abasLoja[pageSelect].btnBuy.SetActive(false);
			}
			else{
				abasLoja[pageSelect].btnBuy.SetActive(true);
				abasLoja[pageSelect].txtButtonBuy.text = "Equip";
				abasLoja[pageSelect].imgButtonBuy.color = corBotaoEquip;
			}
		}
		else {
			abasLoja[pageSelect].btnBuy.SetActive(true);
			abasLoja[pageSelect].txtButtonBuy.text = "Buy";
			abasLoja[pageSelect].imgButtonBuy.color = corBotaoBuy;
		}

		// The highlight is applied after the loop so the lock colours do not overwrite it.
		skinSelected = skinID;
		skinsPlayer[skinID].background.color = corSelected;
		abasLoja[pageSelect].txtName.text = skinsPlayer[skinID].name;

		sSt.SetSkin(sSt.randomTexture[skinID]);
	}

	/// <summary>
	/// Same flow as SelectButtonSkin, applied to karts.
	/// </summary>
	public void SelectButtonKart (int kartID) {
		for (int i = 0; i < kartsPlayer.Length; i++) {
			if (i == 0)
			{
				kartsPlayer[i].isUnLock = true;
				kartsPlayer[i].background.color = corUnlock;
			}
			else if (GameData.LoadKartUnlock(i) != string.Empty)
			{
				kartsPlayer[i].isUnLock = bool.Parse(GameData.LoadKartUnlock(i));
				kartsPlayer[i].background.color = corUnlock;
			}
			else if (GameData.LoadKartUnlock(i) == string.Empty)
			{
				kartsPlayer[i].isUnLock = false; 
				kartsPlayer[i].background.color = corLock;
			}
		}

		if (kartsPlayer[kartID].isUnLock)
		{
			if (GameData.LoadKart() == kartID)
			{
				abasLoja[pageSelect].btnBuy.SetActive(false);
			}
			else{
				abasLoja[pageSelect].btnBuy.SetActive(true);
				abasLoja[pageSelect].txtButtonBuy.text = "Equip";
				abasLoja[pageSelect].imgButtonBuy.color = corBotaoEquip;
			}
		}
		else {
			abasLoja[pageSelect].btnBuy.SetActive(true);
			abasLoja[pageSelect].txtButtonBuy.text = "Buy";
			abasLoja[pageSelect].imgButtonBuy.color = corBotaoBuy;
		}

		kartSelected = kartID;
		kartsPlayer[kartID].background.color = corSelected;
		abasLoja[pageSelect].txtName.text = kartsPlayer[kartID].name;

		// The kart preview goes through UpgradeSetter by index, not through a texture.
		uSt.SetKart(kartID);
	}

	/// <summary>
	/// Handles a click on an upgrade. It resets every upgrade background, redraws the clicked
	/// entry's level images and buy button from its saved level, then highlights it. Only IDs 0
	/// (motor), 1 (gear) and 2 (tire) get images and button updates; any other valid ID is only
	/// highlighted.
	/// </summary>
	public void SelectButtonUpgrade (int ID) {

		for (int i = 0; i < upgrades.Length; i++) {
			upgrades[i].background.color = corUnlock;
		}

		if (ID == 0)
		{
			// Image i lights when the level is at least i+1; for example, level 3 with five images
			// lights images 0 to 2 and dims 3 and 4.
			for (int i = 0; i < upgrades[ID].lvls.Length; i++)
			{
				if (GameData.LoadMotorUpgrade() >= (i+1))
				{
					upgrades[ID].lvls[i].sprite = _sUpgradeON;
				}
				else
				{
					Debug.Log(i);
					upgrades[ID].lvls[i].sprite = _sUpgradeOFF;
				}
			}
		
			// At level 5 or more the buy button is hidden; below that it offers Buy.
			if (GameData.LoadMotorUpgrade() > 4)
			{
				abasLoja[pageSelect].btnBuy.SetActive(false);
			}
			else {
				abasLoja[pageSelect].btnBuy.SetActive(true);
				abasLoja[pageSelect].txtButtonBuy.text = "Buy";
				abasLoja[pageSelect].imgButtonBuy.color = corBotaoBuy;
			}
		}
		
		if (ID == 1)
		{
			for (int i = 0; i < upgrades[ID].lvls.Length; i++)
			{
				if (GameData.LoadGearUpgrade() >= (i+1))
				{
					upgrades[ID].lvls[i].sprite = _sUpgradeON;
				}
				else
				{
					Debug.Log(i);
					upgrades[ID].lvls[i].sprite = _sUpgradeOFF;
				}
			}
		
			if (GameData.LoadGearUpgrade() > 4)
			{
				abasLoja[pageSelect].btnBuy.SetActive(false);
			}
			else {
				abasLoja[pageSelect].btnBuy.SetActive(true);
				abasLoja[pageSelect].txtButtonBuy.text = "Buy";
				abasLoja[pageSelect].imgButtonBuy.color = corBotaoBuy;
			}
		}
		
		if (ID == 2)
		{
			for (int i = 0; i < upgrades[ID].lvls.Length; i++)
			{
				if (GameData.LoadTireUpgrade() >= (i+1))
				{
					upgrades[ID].lvls[i].sprite = _sUpgradeON;
				}
				else
				{
					Debug.Log(i);
					upgrades[ID].lvls[i].sprite = _sUpgradeOFF;
				}
			}
		
			if (GameData.LoadTireUpgrade() > 4)
			{
				abasLoja[pageSelect].btnBuy.SetActive(false);
			}
			else {
				abasLoja[pageSelect].btnBuy.SetActive(true);
				abasLoja[pageSelect].txtButtonBuy.text = "Buy";
				abasLoja[pageSelect].imgButtonBuy.color = corBotaoBuy;
			}
		}


		upgradeSelected = ID;
		upgrades[ID].background.color = corSelected;
		abasLoja[pageSelect].txtName.text = upgrades[ID].name;


	}

	/// <summary>
	/// Hides every tab and re-enables all tab buttons, then shows the chosen tab and disables its
	/// button so it cannot be clicked while open.
	/// </summary>
	public void clickChangeAba (int numero) {

		for (int i = 0; i < abasLoja.Length; i++) //Fecha todas as abas
		{
			abasLoja[i].Aba.SetActive(false);
			abasLoja[i].btnAba.interactable = true;
		}

		abasLoja[numero].Aba.SetActive(true); //Ativa a quecolocar para ativar
		abasLoja[numero].btnAba.interactable = false;

		// pageSelect must be set before clickChangeAbaF, which works on abasLoja[pageSelect]; a
		// tab always opens on its first page.
		pageSelect = numero;
		clickChangeAbaF(0);



	}

	/// <summary>
	/// Shows one page of the open tab and hides the rest, in the same way; numero must be a valid
	/// index of both paginas and btnAbas.
	/// </summary>
	public void clickChangeAbaF (int numero) {

		for (int i = 0; i < abasLoja[pageSelect].paginas.Length; i++) //Fecha todas as abas
		{
			abasLoja[pageSelect].paginas[i].SetActive(false);
			abasLoja[pageSelect].btnAbas[i].interactable = true;
		}

		abasLoja[pageSelect].paginas[numero].SetActive(true); //Ativa a quecolocar para ativar
		abasLoja[pageSelect].btnAbas[numero].interactable = false;



	}

	/// <summary>
	/// Acts on the highlighted skin. If it is owned, it becomes the equipped skin. If not and the
	/// coins cover the price, the price is deducted and the skin is unlocked but not equipped, so
	/// the button turns to Equip and a second press equips it. With too few coins nothing is saved
	/// and the button keeps Buy. Example: 500 coins and a price of 300 leave 200 coins and an Equip
	/// button.
	/// </summary>
	public void clickBuySkin () {
		
		if (skinsPlayer[skinSelected].isUnLock)
		{
			GameData.SelectSkin(skinSelected);
		}
		else if (GameData.LoadCoins() >= skinsPlayer[skinSelected].price)
		{
			GameData.RemoveCoins(skinsPlayer[skinSelected].price);
			GameData.AddSkin(skinSelected);
			skinsPlayer[skinSelected].isUnLock = true;
			UpdateCoins();
		}

		// The button state is recomputed from the outcome, using the same three cases as
		// SelectButtonSkin.
		if (skinsPlayer[skinSelected].isUnLock)
		{
			if (GameData.LoadSkinSelect() == skinSelected)
			{
				abasLoja[pageSelect].btnBuy.SetActive(false);
			}
			else {
				abasLoja[pageSelect].btnBuy.SetActive(true);
				abasLoja[pageSelect].txtButtonBuy.text = "Equip";
				abasLoja[pageSelect].imgButtonBuy.color = corBotaoEquip;
			}
		}
		else {
			abasLoja[pageSelect].btnBuy.SetActive(true);
			abasLoja[pageSelect].txtButtonBuy.text = "Buy";
			abasLoja[pageSelect].imgButtonBuy.color = corBotaoBuy;
		}

		
		// Redraws prices, lock colours and the equipped marker so the skin just bought or equipped
		// shows correctly.
		reloadSkins();
	}

	/// <summary>
	/// Buys the next level of the highlighted upgrade. The cost is the base price times (current
	/// level + 1); with a base of 100, level 0 costs 100 and level 2 costs 300. If the coins fall
	/// short, nothing changes. Only the tire branch passes the new level to UpgradeSetter. The buy
	/// button is hidden once the level passes 4 and is not shown again here.
	/// </summary>
	public void clickBuyUpgrade () {
		
		if (upgradeSelected == 0)
		{

			var price = upgrades[0].price * (GameData.LoadMotorUpgrade() + 1);

			if (GameData.LoadCoins() >= price)
			{
				GameData.RemoveCoins(price);
				GameData.AddMotorUpgrade();
				UpdateCoins();
			}
		
			if (GameData.LoadMotorUpgrade() > 4)
			{
				abasLoja[pageSelect].btnBuy.SetActive(false);
			}
		}
		
		if (upgradeSelected == 1)
		{
			var price = upgrades[1].price * (GameData.LoadGearUpgrade() + 1);

			if (GameData.LoadCoins() >= price)
			{
				GameData.RemoveCoins(price);
				GameData.AddGearUpgrade();
				UpdateCoins();
			}
		
			if (GameData.LoadGearUpgrade() > 4)
			{
				abasLoja[pageSelect].btnBuy.SetActive(false);
			}
		}
		
		if (upgradeSelected == 2)
		{
			var price = upgrades[2].price * (GameData.LoadTireUpgrade() + 1);

			if (GameData.LoadCoins() >= price)
			{
				GameData.RemoveCoins(price);
				GameData.AddTireUpgrade();
				uSt.SetTireUpgrade(GameData.LoadTireUpgrade());
				UpdateCoins();
			}
		
			if (GameData.LoadTireUpgrade() > 4)
			{
				abasLoja[pageSelect].btnBuy.SetActive(false);
			}
		}
		
		// Redraws the level images and next price of every upgrade, found by name.
		reloadUpgrades();
		
	}

	/// <summary>
	/// Kart version of clickBuySkin: equips the kart if it is owned, otherwise pays and unlocks it
	/// without equipping, then resets the button and redraws.
	/// </summary>
	public void clickBuyKart () {
		
		if (kartsPlayer[kartSelected].isUnLock)
		{
			GameData.SelectKart(kartSelected);
		}
		else if (GameData.LoadCoins() >= kartsPlayer[kartSelected].price)
		{
			GameData.RemoveCoins(kartsPlayer[kartSelected].price);
			GameData.AddKart(kartSelected);
			kartsPlayer[kartSelected].isUnLock = true;
			UpdateCoins();
		}

		if (kartsPlayer[kartSelected].isUnLock)
		{
			if (GameData.LoadKart() == kartSelected)
			{
				abasLoja[pageSelect].btnBuy.SetActive(false);
			}
			else {
				abasLoja[pageSelect].btnBuy.SetActive(true);
				abasLoja[pageSelect].txtButtonBuy.text = "Equip";
				abasLoja[pageSelect].imgButtonBuy.color = corBotaoEquip;
			}
		}
		else {
			abasLoja[pageSelect].btnBuy.SetActive(true);
			abasLoja[pageSelect].txtButtonBuy.text = "Buy";
			abasLoja[pageSelect].imgButtonBuy.color = corBotaoBuy;
		}

		
		reloadKarts();
	}
	#endregion

	/// <summary>
	/// Redraws every kart entry from saved data. It clears all equipped markers, recomputes lock
	/// state and colour, shows the price only on locked karts, and marks the kart whose index
	/// equals GameData.LoadKart(). The kart at kartSelected is highlighted and named on tab 1,
	/// whichever tab is open.
	/// </summary>
	void reloadKarts () {
		for (int i = 0; i < kartsPlayer.Length; i++) {
			
			kartsPlayer[i].imgEquiped.SetActive(false);
			
			// Kart 0 is always owned; this branch leaves its background colour unchanged.
			if (i == 0)
			{
				kartsPlayer[i].isUnLock = true;
			}
			else if (GameData.LoadKartUnlock(i) != string.Empty)
			{
				kartsPlayer[i].isUnLock = bool.Parse(GameData.LoadKartUnlock(i));
				kartsPlayer[i].background.color = corUnlock;
			}
			else if (GameData.LoadKartUnlock(i) == string.Empty)
			{
				kartsPlayer[i].isUnLock = false; 
				kartsPlayer[i].background.color = corLock;
			}

			
			//Mostrar e ocultar precinho den intão ..		
			if (kartsPlayer[i].isUnLock)
			{
				kartsPlayer[i].oPrice.SetActive(false);
				kartsPlayer[i].imgCoin.SetActive(false);
			}
			else 
			{
				kartsPlayer[i].oPrice.SetActive(true);
				kartsPlayer[i].imgCoin.SetActive(true);
				kartsPlayer[i].txtPrice.text = kartsPlayer[i].price.ToString();
			}

			//Mostrar kart que vai equipar.

			if (GameData.LoadKart() == i)
			{
				kartsPlayer[i].imgEquiped.SetActive(true);
			}
		}
		kartsPlayer[kartSelected].background.color = corSelected;
		abasLoja[1].txtName.text = kartsPlayer[kartSelected].name;
	}

	/// <summary>
	/// Redraws each upgrade entry found by an exact, case-sensitive name match: its level images
	/// from the saved level, and either the next-level price or, at exactly level 5, no price.
	/// Entries with other names are left untouched. Unlike SelectButtonUpgrade, it changes no
	/// backgrounds and not the buy button.
	/// </summary>
	void reloadUpgrades () {
		
		for (int j = 0; j < upgrades.Length; j++) {
			if (upgrades[j].name == "Motor")
			{
				for (int i = 0; i < upgrades[j].lvls.Length; i++)
				{
					if (GameData.LoadMotorUpgrade() >= (i+1))
					{
						upgrades[j].lvls[i].sprite = _sUpgradeON;
					}
					else
					{
						Debug.Log(i);
						upgrades[j].lvls[i].sprite = _sUpgradeOFF;
					}
				}

				if (GameData.LoadMotorUpgrade() == 5)
				{
					upgrades[j].oPrice.SetActive(false);
					upgrades[j].imgCoin.SetActive(false);
				}
				else {
					upgrades[j].oPrice.SetActive(true);
					upgrades[j].imgCoin.SetActive(true);

					// The shown price matches what clickBuyUpgrade charges: base times (level +
					// 1).
					var price = (upgrades[j].price * (GameData.LoadMotorUpgrade() + 1));
					upgrades[j].txtPrice.text = price.ToString();
				}
			}
			
			if (upgrades[j].name == "Gear")
			{
				for (int i = 0; i < upgrades[j].lvls.Length; i++)
				{
					if (GameData.LoadGearUpgrade() >= (i+1))
					{
						upgrades[j].lvls[i].sprite = _sUpgradeON;
					}
					else
					{
						Debug.Log(i);
						upgrades[j].lvls[i].sprite = _sUpgradeOFF;
					}
				}

				if (GameData.LoadGearUpgrade() == 5)
				{
					upgrades[j].oPrice.SetActive(false);
					upgrades[j].imgCoin.SetActive(false);
				}
				else {
					upgrades[j].oPrice.SetActive(true);
					upgrades[j].imgCoin.SetActive(true);

					var price = (upgrades[j].price * (GameData.LoadGearUpgrade() + 1));
					upgrades[j].txtPrice.text = price.ToString();
				}
			}

			if (upgrades[j].name == "Tire")
			{
				for (int i = 0; i < upgrades[j].lvls.Length; i++)
				{
					if (GameData.LoadTireUpgrade() >= (i+1))
					{
						upgrades[j].lvls[i].sprite = _sUpgradeON;
					}
					else
					{
						Debug.Log(i);
						upgrades[j].lvls[i].sprite = _sUpgradeOFF;
					}
				}

				if (GameData.LoadTireUpgrade() == 5)
				{
					upgrades[j].oPrice.SetActive(false);
					upgrades[j].imgCoin.SetActive(false);
				}
				else {
					upgrades[j].oPrice.SetActive(true);
					upgrades[j].imgCoin.SetActive(true);

					var price = (upgrades[j].price * (GameData.LoadTireUpgrade() + 1));
					upgrades[j].txtPrice.text = price.ToString();
				}
			}

		}
	}

	/// <summary>
	/// Same redraw as reloadKarts, for skins; the equipped marker is placed on the equipped skin.
	/// </summary>
	void reloadSkins () {

		for (int i = 0; i < skinsPlayer.Length; i++)
		{
			
			skinsPlayer[i].imgEquiped.SetActive(false);
			
			if (i == 0)
			{
				skinsPlayer[i].isUnLock = true;
			}
			else if (GameData.LoadSkinUnlock(i) != string.Empty)
			{
				skinsPlayer[i].isUnLock = bool.Parse(GameData.LoadSkinUnlock(i));
				skinsPlayer[i].background.color = corUnlock;
			}
			else if (GameData.LoadSkinUnlock(i) == string.Empty)
			{
				skinsPlayer[i].isUnLock = false; 
				skinsPlayer[i].background.color = corLock;
			}

			
			//Mostrar e ocultar precinho den intão ..		
			if (skinsPlayer[i].isUnLock)
			{
				skinsPlayer[i].oPrice.SetActive(false);
				skinsPlayer[i].imgCoin.SetActive(false);
			}
			else 
			{
				skinsPlayer[i].oPrice.SetActive(true);
				skinsPlayer[i].imgCoin.SetActive(true);
				skinsPlayer[i].txtPrice.text = skinsPlayer[i].price.ToString();
			}

			//Mostrar skin que vai equipar.

			if (GameData.LoadSkinSelect() == i)
			{
				skinsPlayer[i].imgEquiped.SetActive(true);
			}
		}
		// skinSelected comes from shopReload or the last SelectButtonSkin; the name goes to tab 0
		// whatever pageSelect is.
		skinsPlayer[skinSelected].background.color = corSelected;
		abasLoja[0].txtName.text = skinsPlayer[skinSelected].name;
	}


	/// <summary>
	/// Refreshes the coin label from saved coins; it is called after each purchase and from
	/// shopReload.
	/// </summary>
	void UpdateCoins () {
		txtTotalCoins.text = GameData.LoadCoins().ToString();
	}
}
