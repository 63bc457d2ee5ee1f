using UnityEngine;

/// <summary>
/// Draws the store over everything while is_store_selected: the coins, and for each item its count
/// and a buy button, the coin deals and "remove ads". PlayerPrefs hold the counts and coins. It sits
/// beside main_menu in the menu and beside InGameGUI in a level, and its play button sends
/// start_play to them.
/// </summary>
public class store : MonoBehaviour {

	/// <summary>
	/// The coins each of the four deals gives; purchase_succeeded adds them on a completed purchase.
	/// </summary>
	public static int[] deals_prices = {1000, 2500, 6000, 15000};

	[HideInInspector]
	public bool is_store_selected;

	public GUISkin skin;

	public Texture2D store_bg;
	public Rect store_bgR;

	public Rect coins_labelR;

	// air strikes, medic packs, missiles, armour: the four items the loss screen's tips name
	private string[] item_keys = {"air_strike_count", "medic_pack_count", "saved_missiles", "shield_1"};
	public int[] item_prices = {300, 200, 250, 400};
	public int[] item_amounts = {1, 1, 3, 1};//missiles come in a pack
	public GUIStyle[] buy_btn;
	public Rect[] buy_btnR;
	public Rect[] count_labelR;

	public GUIStyle[] deal_btn;
	public Rect[] deal_btnR;

	public GUIStyle remove_ads_btn;
	public Rect remove_ads_btnR;

	public GUIStyle back_btn;
	public Rect back_btnR;

	public GUIStyle play_btn;
	public Rect play_btnR;

	public Rect message_labelR;

	private int total_coins;
	private int[] counts = new int[4];
	private string message = "";
	private bool is_game_play;

	float native_width = 1280, native_height = 800;

	void Start () {
		get_count_of_items();
	}

	void OnGUI()
	{
		if(!is_store_selected)
		{
			return;
		}
		GUI.matrix = Matrix4x4.TRS (new Vector3(0,0,0), Quaternion.identity, new Vector3(Screen.width/native_width, Screen.height/native_height, 1));
		GUI.DrawTexture(store_bgR,store_bg);
		GUI.Label(coins_labelR,total_coins.ToString(),skin.customStyles[4]);

		for(int i=0; i<item_keys.Length; i++)
		{
			GUI.Label(count_labelR[i],counts[i].ToString(),skin.customStyles[6]);
			if(GUI.Button(buy_btnR[i],item_prices[i].ToString(),buy_btn[i]))
			{
				SendMessage("Click",SendMessageOptions.DontRequireReceiver);
				buy_item(i);
			}
		}
		for(int i=0; i<deals_prices.Length; i++)
		{
			if(GUI.Button(deal_btnR[i],deals_prices[i].ToString(),deal_btn[i]))
			{
				SendMessage("Click",SendMessageOptions.DontRequireReceiver);
				InAppBilling.purchase("coins" + (i+1), "coins" + (i+1) + "PurchaseSuccessCb");
			}
		}
		if(purchase_succeeded.should_show_ads)
		{
			if(GUI.Button(remove_ads_btnR,"",remove_ads_btn))
			{
				SendMessage("Click",SendMessageOptions.DontRequireReceiver);
				InAppBilling.purchase("remove_ads", "ads_purchased_CB");
			}
		}
		GUI.Label(message_labelR,message,skin.customStyles[13]);

		if(GUI.Button(back_btnR,"",back_btn))
		{
			SendMessage("Click",SendMessageOptions.DontRequireReceiver);
			is_store_selected = false;
			message = "";
			// During play, closing resumes the game and hands over what was bought.
			if(is_game_play)
			{
				Time.timeScale = 1;
				SendMessage("refresh_values");
			}
		}
		if(GUI.Button(play_btnR,"",play_btn))
		{
			SendMessage("Click",SendMessageOptions.DontRequireReceiver);
			is_store_selected = false;
			SendMessage("start_play");
		}
	}

	public void buy_item(int i)
	{
		if(total_coins < item_prices[i])
		{
			message = "Not enough coins!";
			return;
		}
		total_coins -= item_prices[i];
		PlayerPrefs.SetInt("total_coins",total_coins);
		PlayerPrefs.SetInt(item_keys[i],PlayerPrefs.GetInt(item_keys[i]) + item_amounts[i]);
		if(item_keys[i] == "shield_1")
		{
			// player_damage_controller applies the selected armour in the next level.
			PlayerPrefs.SetInt("armour_selected",1);
		}
		counts[i] += item_amounts[i];
		message = "";
	}

	public void get_count_of_items()
	{
		total_coins = PlayerPrefs.GetInt("total_coins");
		for(int i=0; i<item_keys.Length; i++)
		{
			counts[i] = PlayerPrefs.GetInt(item_keys[i]);
		}
	}

	public void coins_increased()
	{
		get_count_of_items();
	}

	/// <summary>
	/// Opened from the tray during play: shows the level's counts and stops time until closed.
	/// </summary>
	public void set_count_ingame(int medic_packs, int rockets, int air_strikes)
	{
		get_count_of_items();
		counts[0] = air_strikes;
		counts[1] = medic_packs;
		counts[2] = rockets;
		is_game_play = true;
		Time.timeScale = 0;
	}

	public void make_game_play_false()
	{
		is_game_play = false;
	}
}
