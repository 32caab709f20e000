using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class play : MonoBehaviour {

	/// <summary>
	/// Static, so they are shared by every instance of this class; Start fills them with
	/// GameObject.Find, so they stay null until Start has run.
	/// </summary>
	public static GameObject btnsound,winsound,shortsound,longsound;
	/// <summary>
	/// soundon and soundoff are the icons for both settings toggles; lcdontpressed and lcpressed
	/// are the two looks of the last-card button.
	/// </summary>
	public Sprite soundon, soundoff, lcdontpressed, lcpressed;
	public GameObject mainview, statusview, helpview, counttext, otherview, patternview, alertview, settingview, mvalertview, resetalertview, pickupalertview, winalertview, winalertview1;
	/// <summary>
	/// temppos is a scratch position written by many methods, including setpage, so its value
	/// depends on the last call that touched it; during a drag it holds the held card's slot
	/// position. temppos1 holds the dragged card's position in viewport coordinates.
	/// </summary>
	private Vector3 temppos, temppos1;
	/// <summary>
	/// The card under the pointer at mouse-down; Update sets it back to null on release.
	/// </summary>
	private GameObject tempobjs;
	/// <summary>
	/// Set to false on each press and to true by checkmove half a second later; dragging starts
	/// only then, so a quick press and release stays a click.
	/// </summary>
	private bool moveornot;
	/// <summary>
	/// Per-player "last card" flags; lastcardbtnaction toggles the current player's flag and Update
	/// shows it on the button and as an "LC" suffix on the label.
	/// </summary>
	private bool p1lc, p2lc, p3lc, p4lc, p5lc;
	public Button[] patternviewbtn;
	public GameObject[] arrowimg;
	private GameObject clone;
	/// <summary>
	/// One list per seat; list order is the on-screen order that setpage lays out, and index 10
	/// onward goes to the upper row.
	/// </summary>
	private List<GameObject> player1card = new List<GameObject>();
	private List<GameObject> player2card = new List<GameObject>();
	private List<GameObject> player3card = new List<GameObject>();
	private List<GameObject> player4card = new List<GameObject>();
	private List<GameObject> player5card = new List<GameObject>();

	/// <summary>
	/// Player numbers as one-digit strings, in the order the players emptied their hands; a
	/// player's index in this list is their finishing place.
	/// </summary>
	private List<string> won = new List<string>();

	/// <summary>
	/// Face-down draw pile; playerstartcard picks a random card from it rather than taking the top
	/// one.
	/// </summary>
	private List<GameObject> notopencard = new List<GameObject>();
	/// <summary>
	/// Played cards; the last element is the card the next play is checked against.
	/// </summary>
	private List<GameObject> opencard = new List<GameObject>();
	/// <summary>
	/// Holds at most one "14x" name after a suit pick; while it is filled, plays are checked
	/// against it instead of the top card.
	/// </summary>
	private List<string> chosensuit = new List<string>();
	/// <summary>
	/// Only used in Start, to collect every scene object tagged "notopentag" into the draw pile.
	/// </summary>
	private GameObject[] tempobj;

	public Text player1totalcard, player2totalcard, player3totalcard, player4totalcard, player5totalcard, pickupalerttext, winalerttext, winalerttext1;
	public Text svcounter, svblocks, svtotalcardplayed, svtime, svtotalforcepickups, svtotalcardspickedup, svhighestcardcombination;
	public Button winalertokbtn, winalertplayagainbtn, winalertmainmenubtn, pickupalertokbtn, resetalertyesbtn, resetalertnobtn, mvalertyesbtn, mvalertnobtn, lastcardbtn, nextturnbtn, mainbtn, mvbackbtn, mvstatusbtn, mvresetbtn, mvmainmenubtn, mvhelpbtn, mvsettingbtn, svbackbtn, hvbackbtn, alertyes, alertno, sebackbtn, sesoundbtn, semusicbtn;
	/// <summary>
	/// playerturn is the current seat as a string "1" to "5". game is "play" while clicks are
	/// accepted and "pause" during the turn countdown.
	/// </summary>
	string playerturn, movementcard, game;
	/// <summary>
	/// card2enabled is the number of cards the next player must pick up; card8enabled counts
	/// pending 8 skips; deckcardenabled becomes 1 once the current player has played a card, which
	/// blocks drawing and switches later plays to normalprevious's follow-up rules; card13enabled
	/// is set by a 13.
	/// </summary>
	int card8enabled, deckcardenabled, card2enabled, card13enabled;
	/// <summary>
	/// Seat number of whoever played the last 8; Update clears it whenever no 8 skip is pending.
	/// </summary>
	string card8have;
	public RectTransform contentrect;
	public Text helptxt;
	/// <summary>
	/// counter drives the nextturnbtnaction countdown. checkpower is a two-digit code, seat then 1
	/// for an 8 skip or 2 for a forced pickup, that pickupalertokbtnaction acts on. highestcard
	/// counts the cards played in the current turn.
	/// </summary>
	int counter, checkpower, highestcard;
	/// <summary>
	/// True only when a player emptied their hand with a special card and had to draw a penalty
	/// card; patternviewbtnaction reads it to end that turn.
	/// </summary>
	bool lastcardisone;
	/// <summary>
	/// Seconds since Start, summed from Time.deltaTime, so it stops while Time.timeScale is 0.
	/// </summary>
	float timers;

	/// <summary>
	/// Stretches a sprite to fill the orthographic camera view. With orthographicSize 5 the view is
	/// 10 units high; on a 1920 by 1080 screen the width is 10 / 1080 * 1920, about 17.78, so a
	/// sprite 20 units wide gets an x scale of about 0.889. Objects without a SpriteRenderer are
	/// left unchanged.
	/// </summary>
	private void Resize(GameObject background){
		SpriteRenderer spriteRenderer = background.GetComponent<SpriteRenderer>();
		if (spriteRenderer == null) {return;}
		background.transform.localScale = new Vector3(1,1,1);
		float width = spriteRenderer.sprite.bounds.size.x;
		float height = spriteRenderer.sprite.bounds.size.y;
		float worldScreenHeight = Camera.main.orthographicSize * 2;
		float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

		Vector3 temp = background.transform.localScale;
		temp.x = worldScreenWidth / width;
		background.transform.localScale = temp;

		Vector3 temp1 = background.transform.localScale;
		temp1.y = worldScreenHeight / height;
		background.transform.localScale = temp1;

		Vector3 temp2 = background.transform.position;
		// Cards sit at z 0 and a dragged card at z -1, so the background is kept just past them at
		// 0.01.
		temp2.z = 0.01f;
		background.transform.position = temp2 ;
	}

	/// <summary>
	/// Handler for the next-turn button: plays the click and then runs the turn-end logic.
	/// </summary>
	void nextturnbtnaction2 () {
		btnsound.GetComponent<AudioSource>().Play();
		nextturnbtnaction1();
	}

	/// <summary>
	/// Ends the current turn. If the player has not played a card (deckcardenabled 0), they must
	/// draw first: one card when no pickup is pending, otherwise card2enabled cards. For example,
	/// with card2enabled at 7 they draw seven cards, svtotalforcepickups rises by 7, and the
	/// counter returns to 0. Then the countdown starts.
	/// </summary>
	void nextturnbtnaction1 () {
		if (deckcardenabled == 0) {
			if (card2enabled == 0) {
				if (playerturn == "1") {
					playerstartcard(temppos, "player1tag");
					setpage(player1card);
				}else if (playerturn == "2") {
					playerstartcard(temppos, "player2tag");
					setpage(player2card);
				}else if (playerturn == "3") {
					playerstartcard(temppos, "player3tag");
					setpage(player3card);
				}else if (playerturn == "4") {
					playerstartcard(temppos, "player4tag");
					setpage(player4card);
				}else if (playerturn == "5") {
					playerstartcard(temppos, "player5tag");
					setpage(player5card);
				}
				// The single draw counts as a forced pickup, and any pending 8 skip is dropped
				// because this player drew instead.
				svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + 1).ToString();
				card8enabled = 0;
			}else {
				if (playerturn == "1"){
					for (int p = 1; p <= card2enabled; p++) {
						playerstartcard(temppos, "player1tag");
						setpage(player1card);
					}
					svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + card2enabled).ToString();
					card2enabled = 0;
				}else if (playerturn == "2"){
					for (int p = 1; p <= card2enabled; p++) {
						playerstartcard(temppos, "player2tag");
						setpage(player2card);
					}
					svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + card2enabled).ToString();
					card2enabled = 0;
				}else if (playerturn == "3"){
					for (int p = 1; p <= card2enabled; p++) {
						playerstartcard(temppos, "player3tag");
						setpage(player3card);
					}
					svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + card2enabled).ToString();
					card2enabled = 0;
				}else if (playerturn == "4"){
					for (int p = 1; p <= card2enabled; p++) {
						playerstartcard(temppos, "player4tag");
						setpage(player4card);
					}
					svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + card2enabled).ToString();
					card2enabled = 0;
				}else if (playerturn == "5"){
					for (int p = 1; p <= card2enabled; p++) {
						playerstartcard(temppos, "player5tag");
						setpage(player5card);
					}
					svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + card2enabled).ToString();
					card2enabled = 0;
				}
			}
		}
		// The coroutine decrements before showing the number, so starting at 6 shows 5, 4, 3, 2, 1
		// a second apart and switches players when it reaches 0.
		counter = 6;
		StartCoroutine(nextturnbtnaction());
	}

	/// <summary>
	/// One countdown step. Each run lowers counter, shows it and turns the current hand face down.
	/// A nonzero value waits one second and starts a new run of the coroutine. At zero it re-lays
	/// all hands, clears the per-turn state, refills the draw pile if it is empty and passes the
	/// turn.
	/// </summary>
	IEnumerator nextturnbtnaction () {
		counttext.SetActive(true);
		otherview.SetActive(true);
		counter--;
		counttext.GetComponent<Text>().text = counter.ToString();

		if (playerturn == "1") {
				for(int i = 0; i < player1card.Count; i++) {
					player1card[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
				}
			}else if (playerturn == "2") {
				for(int i = 0; i < player2card.Count; i++) {
					player2card[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
				}
			}else if (playerturn == "3") {
				for(int i = 0; i < player3card.Count; i++) {
					player3card[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
				}
			}else if (playerturn == "4") {
				for(int i = 0; i < player4card.Count; i++) {
					player4card[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
				}
			}else if (playerturn == "5") {
				for(int i = 0; i < player5card.Count; i++) {
					player5card[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
				}
			}
		// Values 5 to 2 get the short tick, 1 gets the long tone, and 0 plays nothing.
		if (counter != 0 && counter != 1) {
			shortsound.GetComponent<AudioSource>().Play();
		} else if (counter == 1) {
			longsound.GetComponent<AudioSource>().Play();
		}

		if (counter == 0) {
			
			yield return new WaitForSeconds(0f);
			// Reset each turn, so svhighestcardcombination ends up holding the most cards played
			// in a single turn.
			highestcard = 0;
			setpage(player1card);
			setpage(player2card);
			setpage(player3card);
			setpage(player4card);
			setpage(player5card);
			// The next player starts with no 13 effect and with deckcardenabled 0, which means
			// they have not played yet.
			card13enabled = 0;
			deckcardenabled = 0;

			counttext.SetActive(false);
			otherview.SetActive(false);
			// With the draw pile empty, every open card except the top one is turned face down and
			// moved back to the draw pile position at viewport (0.9, 0.63).
			if (notopencard.Count == 0) {
				for (int i = 0; i < opencard.Count - 1; i++) {
					opencard[i].tag = "notopentag";
					opencard[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
					temppos = Camera.main.ViewportToWorldPoint(new Vector3(0.9f, 0.63f, 0f));
					temppos.z = 0f;
					opencard[i].transform.position = temppos;
					opencard[i].SetActive(true);
					notopencard.Add(opencard[i]);
				}
				for (int i = 0; i < opencard.Count - 1; i++) {
					opencard.Remove(opencard[i]);
				}
			}

			// Seat order: 1 passes to 2. A seat equal to playerno is the last seat and wraps to 1;
			// any other seat k passes to k + 1. With three players, seat 3 passes to 1.
			if (playerturn == "1") {
				changeallthing(player1card, player2card, "2");
			}else if (playerturn == "2") {
				if (PlayerPrefs.GetInt("playerno") == int.Parse(playerturn)) {
					changeallthing(player2card, player1card, "1");
				} else {
					changeallthing(player2card, player3card, "3");
				}
			}else if (playerturn == "3") {
				if (PlayerPrefs.GetInt("playerno") == int.Parse(playerturn)) {
					changeallthing(player3card, player1card, "1");
				} else {
					changeallthing(player3card, player4card, "4");
				}
			}else if (playerturn == "4") {
				if (PlayerPrefs.GetInt("playerno") == int.Parse(playerturn)) {
					changeallthing(player4card, player1card, "1");
				} else {
					changeallthing(player4card, player5card, "5");
				}
			}else if (playerturn == "5") {
				if (PlayerPrefs.GetInt("playerno") == int.Parse(playerturn)) {
					changeallthing(player5card, player1card, "1");
				}
			}
		} else {
			// Pausing here blocks card clicks in Update until changeallthing sets game back to
			// "play".
			if (game == "play") {
				game = "pause";
			}
			yield return new WaitForSeconds(1f);
			StartCoroutine(nextturnbtnaction());
		}
	}

	/// <summary>
	/// Hands the turn to seat pnos. A seat already in won gets playerturn and counter 1, so the
	/// coroutine reaches 0 on its next run and passes the turn straight on. Otherwise every other
	/// hand is hidden, and the next hand is either shown face up or stopped by a pending 8 skip or
	/// pickup.
	/// </summary>
	void changeallthing (List<GameObject> currentcard, List<GameObject> nextcard, string pnos) {
		// The entries are single digits, so Contains here acts as an equality check.
		foreach (string i in won) {
			if (i.Contains(pnos)) {
				playerturn = pnos;
				counter = 1;
				StartCoroutine(nextturnbtnaction());
				return;
			}
		}
		// Viewport y -1 is below the bottom edge, so the hands that are not in turn are parked off
		// screen.
		temppos = Camera.main.ViewportToWorldPoint(new Vector3(0.9f, -1f, 0f));
		temppos.z = 0f;
		if (nextcard != player1card) {
			for(int i = 0; i < player1card.Count; i++) {
				player1card[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
				player1card[i].transform.position = temppos;
			}
		}
		if (nextcard != player2card) {
			for(int i = 0; i < player2card.Count; i++) {
				player2card[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
				player2card[i].transform.position = temppos;
			}
		}
		if (nextcard != player3card) {
			for(int i = 0; i < player3card.Count; i++) {
				player3card[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
				player3card[i].transform.position = temppos;
			}
		}
		if (nextcard != player4card) {
			for(int i = 0; i < player4card.Count; i++) {
				player4card[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
				player4card[i].transform.position = temppos;
			}
		}
		if (nextcard != player5card) {
			for(int i = 0; i < player5card.Count; i++) {
				player5card[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
				player5card[i].transform.position = temppos;
			}
		}
		// A skip that comes back round to the player who played the 8 is cancelled.
		if (card8have == pnos) {			
			card8enabled = 0;
		}
		// Pending 8 skip. A player without an 8 sees the alert and gets checkpower pnos followed
		// by 1 (31 for seat 3), and OK on the alert skips them. A player with an 8 gets their hand
		// face up and deckcardenabled 1, so they cannot draw, and one pending skip is used up.
		if (card8enabled != 0) {
			bool has8 = false;
			for (int p = 0; p < nextcard.Count; p++) {
				if (nextcard[p].name.Substring(0, nextcard[p].name.Length - 1) == "8") {
					has8 = true;
				}
			}
			if (has8 == false) {
				pickupalerttext.text = "Turn will be skipped as you have no 8 cards";
				pickupalertview.SetActive(true);
				checkpower = int.Parse(pnos + "1");
			} else {
			for(int p = 0; p < nextcard.Count; p++) {
				nextcard[p].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + nextcard[p].name);
			}
			deckcardenabled = 1;
			setpage(nextcard);
				pickupalerttext.text = "play an 8 card or skip turn";
				pickupalertview.SetActive(true);
			card8enabled--;
			}
		}else if (card2enabled != 0) {
			// Pending pickup; any 2 or 11 counts as a counter card. Without one, checkpower ends
			// in 2 (22 for seat 2) and OK forces the draw. With one, the hand is shown so Update's
			// card2enabled branch can take the counter.
			bool hascounter = false;
			for (int p = 0; p < nextcard.Count; p++) {
				if (nextcard[p].name.Substring(0, nextcard[p].name.Length - 1) == "2" || nextcard[p].name.Substring(0, nextcard[p].name.Length - 1) == "11") {
					hascounter = true;
				}
			}
			if (hascounter == false) {
				pickupalerttext.text = PlayerPrefs.GetString("p" + pnos + "username") + " you will pick up as you have no counter cards";
				pickupalertview.SetActive(true);
				checkpower = int.Parse(pnos + "2");
			} else {
				pickupalerttext.text = "You need to pickup " + card2enabled + " cards";
				pickupalertview.SetActive(true);
				for(int p = 0; p < nextcard.Count; p++) {
					nextcard[p].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + nextcard[p].name);
				}
				setpage(nextcard);
			}
		} else {
			for(int p = 0; p < nextcard.Count; p++) {
				nextcard[p].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + nextcard[p].name);
			}
			setpage(nextcard);
		}
		// Written after the checks, which use pnos directly; from here on Update treats this seat
		// as the current player and accepts clicks again.
		playerturn = pnos;
		game = "play";
	}

	/// <summary>
	/// Opens the in-game menu and sets timeScale to 0, which also freezes the countdown's
	/// WaitForSeconds and the timers field.
	/// </summary>
	void mainbtnaction () {
		btnsound.GetComponent<AudioSource>().Play();
		mainview.SetActive(true);
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Shows the status view. timers is formatted as minutes and seconds, so 125.4 seconds becomes
	/// "02 : 05". Cards picked up is the sum of the hand sizes of the seats in play.
	/// </summary>
	void mvstatusbtnaction () {
		btnsound.GetComponent<AudioSource>().Play();
		statusview.SetActive(true);
		mainview.SetActive(false);

		string minutes = Mathf.FloorToInt(timers / 60).ToString("00");
		string seconds = Mathf.FloorToInt(timers % 60).ToString("00");
		svtime.text = minutes + " : " + seconds;

		if (PlayerPrefs.GetInt("playerno") == 2) {
			svtotalcardspickedup.text = (player1card.Count + player2card.Count).ToString();
		} else if (PlayerPrefs.GetInt("playerno") == 3) {
			svtotalcardspickedup.text = (player1card.Count + player2card.Count + player3card.Count).ToString();
		} else if (PlayerPrefs.GetInt("playerno") == 4) {
			svtotalcardspickedup.text = (player1card.Count + player2card.Count + player3card.Count + player4card.Count).ToString();
		} else if (PlayerPrefs.GetInt("playerno") == 5) {
			svtotalcardspickedup.text = (player1card.Count + player2card.Count + player3card.Count + player4card.Count + player5card.Count).ToString();
		}
	}
	
	void mvresetbtnaction () {
		btnsound.GetComponent<AudioSource>().Play();
		resetalertview.SetActive(true);
	}

	void resetalertnobtnaction () {
		btnsound.GetComponent<AudioSource>().Play();
		resetalertview.SetActive(false);
	}
	
	/// <summary>
	/// timeScale is restored before reloading because the menu set it to 0 and the value stays in
	/// effect across scene loads.
	/// </summary>
	void resetalertyesbtnaction () {
		btnsound.GetComponent<AudioSource>().Play();
		resetalertview.SetActive(false);
		Time.timeScale = 1f;
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}
	
	void mvmainmenubtnaction () {
		btnsound.GetComponent<AudioSource>().Play();
		mvalertview.SetActive(true);
	}
	
	void mvhelpbtnaction () {
		btnsound.GetComponent<AudioSource>().Play();
		helpview.SetActive(true);
	}
	
	/// <summary>
	/// Closes the menu and resumes time.
	/// </summary>
	void mvbackbtnaction () {
		btnsound.GetComponent<AudioSource>().Play();
		mainview.SetActive(false);
		Time.timeScale = 1f;
	}
	
	void svbackbtnaction () {
		btnsound.GetComponent<AudioSource>().Play();
		statusview.SetActive(false);
		mainview.SetActive(true);
	}
	
	void hvbackbtnaction () {
		btnsound.GetComponent<AudioSource>().Play();
		helpview.SetActive(false);
	}

	/// <summary>
	/// Sets the suit for a played 14. The top card's sprite becomes "14" plus the chosen suit
	/// letter, and chosensuit holds that name so the following plays are checked against the new suit.
	/// </summary>
	void patternviewbtnaction (string suitcard) {
		btnsound.GetComponent<AudioSource>().Play();
		opencard[opencard.Count - 1].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + suitcard);
		
		chosensuit.Clear();
		chosensuit.Add(suitcard);

		patternview.SetActive(false);

		// The 14 was the player's last card and they drew a penalty card, so the turn ends here.
		if (lastcardisone == true) {
			counter = 6;
			StartCoroutine(nextturnbtnaction());
		}else if (opencard[opencard.Count - 1].name.Substring(opencard[opencard.Count - 1].name.Length - 1, 1) != chosensuit[0].Substring(chosensuit[0].Length - 1, 1)) {
			counter = 6;
			StartCoroutine(nextturnbtnaction());
		}else if (playerturn == "1") {
			for(int p = 0; p < player1card.Count; p++) {
				player1card[p].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + player1card[p].name);
			}
		}else if (playerturn == "2") {
			for(int p = 0; p < player2card.Count; p++) {
				player2card[p].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + player2card[p].name);
			}
		}else if (playerturn == "3") {
			for(int p = 0; p < player3card.Count; p++) {
				player3card[p].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + player3card[p].name);
			}
		}else if (playerturn == "4") {
			for(int p = 0; p < player4card.Count; p++) {
				player4card[p].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + player4card[p].name);
			}
		}else if (playerturn == "5") {
			for(int p = 0; p < player5card.Count; p++) {
				player5card[p].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + player5card[p].name);
			}
		}		
	}

	/// <summary>
	/// "no" only closes the alert; any other answer restores time and loads the "menuscreen" scene.
	/// </summary>
	void alertbtnaction (string answer) {
		btnsound.GetComponent<AudioSource>().Play();
		if (answer == "no") {
			alertview.SetActive(false);
		} else {
			Time.timeScale = 1f;
			SceneManager.LoadScene("menuscreen");
			alertview.SetActive(false);
		}
	}

	/// <summary>
	/// PlayerPrefs "sound" 0 means sound is on and 1 means off. Each press flips the stored value,
	/// the icon and the mute state of all four effect sources.
	/// </summary>
	void soundbtnaction() {
		btnsound.GetComponent<AudioSource>().Play();
		if (PlayerPrefs.GetInt("sound") == 0) {
			sesoundbtn.GetComponent<Image>().sprite = soundoff;
			PlayerPrefs.SetInt("sound", 1);
			btnsound.GetComponent<AudioSource>().mute = true;
			winsound.GetComponent<AudioSource>().mute = true;
			shortsound.GetComponent<AudioSource>().mute = true;
			longsound.GetComponent<AudioSource>().mute = true;
		} else {
			sesoundbtn.GetComponent<Image>().sprite = soundon;
			PlayerPrefs.SetInt("sound", 0);
			btnsound.GetComponent<AudioSource>().mute = false;
			winsound.GetComponent<AudioSource>().mute = false;
			shortsound.GetComponent<AudioSource>().mute = false;
			longsound.GetComponent<AudioSource>().mute = false;
		}
	}

	/// <summary>
	/// Same toggle for PlayerPrefs "music", applied to the static bgsound on menu.
	/// </summary>
	void musicbtnaction() {
		btnsound.GetComponent<AudioSource>().Play();
		if (PlayerPrefs.GetInt("music") == 0) {
			semusicbtn.GetComponent<Image>().sprite = soundoff;
			PlayerPrefs.SetInt("music", 1);
			menu.bgsound.GetComponent<AudioSource>().mute = true;
		} else {
			semusicbtn.GetComponent<Image>().sprite = soundon;
			PlayerPrefs.SetInt("music", 0);
			menu.bgsound.GetComponent<AudioSource>().mute = false;
		}
	}

	void mvsettingbtnaction (){
		btnsound.GetComponent<AudioSource>().Play();
		settingview.SetActive(true);
		mainview.SetActive(false);
	}

	void sebackbtnaction (){
		btnsound.GetComponent<AudioSource>().Play();
		settingview.SetActive(false);
		mainview.SetActive(true);
	}

	/// <summary>
	/// Flips the last-card flag of the current seat only; Update draws the result.
	/// </summary>
	void lastcardbtnaction (){
		btnsound.GetComponent<AudioSource>().Play();
		if (playerturn == "1") {
			if (p1lc == true) {
				p1lc = false;
			}else {
				p1lc = true;
			}
		}else if (playerturn == "2") {
			if (p2lc == true) {
				p2lc = false;
			}else {
				p2lc = true;
			}
		}else if (playerturn == "3") {
			if (p3lc == true) {
				p3lc = false;
			}else {
				p3lc = true;
			}
		}else if (playerturn == "4") {
			if (p4lc == true) {
				p4lc = false;
			}else {
				p4lc = true;
			}
		}else if (playerturn == "5") {
			if (p5lc == true) {
				p5lc = false;
			}else {
				p5lc = true;
			}
		}
	}

	void mvalertyesbtnaction () {
		btnsound.GetComponent<AudioSource>().Play();
		mvalertview.SetActive(false);
		Time.timeScale = 1f;
		SceneManager.LoadScene("menuscreen");
	}

	void mvalertnobtnaction () {
		btnsound.GetComponent<AudioSource>().Play();
		mvalertview.SetActive(false);
	}

	/// <summary>
	/// Runs when the pickup alert is confirmed, driven by checkpower. A code ending in 1 turns that
	/// seat's hand face down, uses one 8 skip and starts the countdown. A code ending in 2 makes
	/// that seat draw card2enabled cards face down, counts them as forced pickups and starts the
	/// countdown. Any other value, such as 0 for the informational alerts, only closes the alert.
	/// </summary>
	void pickupalertokbtnaction () {
		btnsound.GetComponent<AudioSource>().Play();
		if (checkpower == 11) {
			// Cleared first so a later confirm of a plain alert does not repeat the penalty.
			checkpower = 0;
			for(int p = 0; p < player1card.Count; p++) {
				player1card[p].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
			}
			card8enabled--;
			counter = 6;
			StartCoroutine(nextturnbtnaction());
		}else if (checkpower == 12) {
			checkpower = 0;
			for(int p = 0; p < player1card.Count; p++) {
				player1card[p].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
			}
			setpage(player1card);
			for (int x = 1; x <= card2enabled; x++) {
				playerstartcard(temppos, "player1tag");
				// playerstartcard shows the face sprite, so each penalty card is turned back face
				// down because the turn is about to pass.
				player1card[player1card.Count - 1].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
				setpage(player1card);
			}
			svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + card2enabled).ToString();
			card2enabled = 0;
			counter = 6;
			StartCoroutine(nextturnbtnaction());
		}else if (checkpower == 21) {
			checkpower = 0;
			for(int p = 0; p < player2card.Count; p++) {
				player2card[p].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
			}
			card8enabled--;
			counter = 6;
			StartCoroutine(nextturnbtnaction());
		}else if (checkpower == 22) {
			checkpower = 0;
			for(int p = 0; p < player2card.Count; p++) {
				player2card[p].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
			}
			for (int x = 1; x <= card2enabled; x++) {
				playerstartcard(temppos, "player2tag");
				player2card[player2card.Count - 1].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
				setpage(player2card);
			}
			svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + card2enabled).ToString();
			card2enabled = 0;
			counter = 6;
			StartCoroutine(nextturnbtnaction());
		}else if (checkpower == 31) {
			checkpower = 0;
			for(int p = 0; p < player3card.Count; p++) {
				player3card[p].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
			}
			card8enabled--;
			counter = 6;
			StartCoroutine(nextturnbtnaction());
		}else if (checkpower == 32) {
			checkpower = 0;
			for(int p = 0; p < player3card.Count; p++) {
				player3card[p].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
			}
			for (int x = 1; x <= card2enabled; x++) {
				playerstartcard(temppos, "player3tag");
				player3card[player3card.Count - 1].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
				setpage(player3card);
			}
			svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + card2enabled).ToString();
			card2enabled = 0;
			counter = 6;
			StartCoroutine(nextturnbtnaction());
		}else if (checkpower == 41) {
			checkpower = 0;
			for(int p = 0; p < player4card.Count; p++) {
				player4card[p].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
			}
			card8enabled--;
			counter = 6;
			StartCoroutine(nextturnbtnaction());
		}else if (checkpower == 42) {
			checkpower = 0;
			for(int p = 0; p < player4card.Count; p++) {
				player4card[p].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
			}
			for (int x = 1; x <= card2enabled; x++) {
				playerstartcard(temppos, "player4tag");
				player4card[player4card.Count - 1].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
				setpage(player4card);
			}
			svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + card2enabled).ToString();
			card2enabled = 0;
			counter = 6;
			StartCoroutine(nextturnbtnaction());
		}else if (checkpower == 51) {
			checkpower = 0;
			for(int p = 0; p < player5card.Count; p++) {
				player5card[p].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
			}
			card8enabled--;
			counter = 6;
			StartCoroutine(nextturnbtnaction());
		}else if (checkpower == 52) {
			checkpower = 0;
			for(int p = 0; p < player5card.Count; p++) {
				player5card[p].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
			}
			for (int x = 1; x <= card2enabled; x++) {
				playerstartcard(temppos, "player5tag");
				player5card[player5card.Count - 1].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
				setpage(player5card);
			}
			svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + card2enabled).ToString();
			card2enabled = 0;
			counter = 6;
			StartCoroutine(nextturnbtnaction());
		}
		pickupalertview.SetActive(false);
	}

	/// <summary>
	/// Reloads the scene; Start sets timeScale back to 1.
	/// </summary>
	void winalertplayagainbtnaction () {
		btnsound.GetComponent<AudioSource>().Play();
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	void winalertmainmenubtnaction () {
		btnsound.GetComponent<AudioSource>().Play();
		mainview.SetActive(true);
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Closes the alert shown when a player finishes while others are still in play, and continues
	/// with the countdown to the next seat.
	/// </summary>
	void winalertokbtnaction () {
		btnsound.GetComponent<AudioSource>().Play();
		winalertview1.SetActive(false);
		counter = 6;
		StartCoroutine(nextturnbtnaction());
	}
	
	// Use this for initialization
	void Start () {
		// Set to 1 because a scene reached from the paused menu may still have timeScale 0.
		Time.timeScale = 1f;
		lastcardisone = false;
		timers = 0f;
		// Makes the help scroll content tall enough for the whole help text plus 100 units of
		// margin.
		contentrect.sizeDelta = new Vector2(contentrect.sizeDelta.x, (helptxt.preferredHeight) + 100f);
		// These stat labels are later read back with int.Parse and incremented, so they must start
		// as numbers.
		svhighestcardcombination.text = "0";
		svtotalforcepickups.text = "0";
		svtotalcardplayed.text = "0";
		svblocks.text = "0";
		svcounter.text = "0";
		// The audio sources are found by name, so the scene must contain objects with these exact
		// names.
		btnsound = GameObject.Find("btnsound");
		winsound = GameObject.Find("winsound");
		shortsound = GameObject.Find("shortsound");
		longsound = GameObject.Find("longsound");
		if (PlayerPrefs.GetInt("sound") == 0) {
			sesoundbtn.GetComponent<Image>().sprite = soundon;
			btnsound.GetComponent<AudioSource>().mute = false;
			winsound.GetComponent<AudioSource>().mute = false;
			shortsound.GetComponent<AudioSource>().mute = false;
			longsound.GetComponent<AudioSource>().mute = false;
		} else {
			sesoundbtn.GetComponent<Image>().sprite = soundoff;
			btnsound.GetComponent<AudioSource>().mute = true;
			winsound.GetComponent<AudioSource>().mute = true;
			shortsound.GetComponent<AudioSource>().mute = true;
			longsound.GetComponent<AudioSource>().mute = true;
		}
		if (PlayerPrefs.GetInt("music") == 0) {
			semusicbtn.GetComponent<Image>().sprite = soundon;
			menu.bgsound.GetComponent<AudioSource>().mute = false;
		} else {
			semusicbtn.GetComponent<Image>().sprite = soundoff;
			menu.bgsound.GetComponent<AudioSource>().mute = true;
		}
		game = "play";
		Resize(GameObject.Find("bg"));
		nextturnbtn.onClick.AddListener(() => {nextturnbtnaction2 ();});
		mainbtn.onClick.AddListener(() => {mainbtnaction ();});
		mvbackbtn.onClick.AddListener(() => {mainbtnaction ();});
		mvstatusbtn.onClick.AddListener(() => {mvstatusbtnaction ();});
		mvresetbtn.onClick.AddListener(() => {mvresetbtnaction ();});
		mvmainmenubtn.onClick.AddListener(() => {mvmainmenubtnaction ();});
		mvhelpbtn.onClick.AddListener(() => {mvhelpbtnaction ();});
		mvbackbtn.onClick.AddListener(() => {mvbackbtnaction ();});
		svbackbtn.onClick.AddListener(() => {svbackbtnaction ();});
		hvbackbtn.onClick.AddListener(() => {hvbackbtnaction ();});
		// Each suit button passes a "14" name with its suit letter; patternviewbtnaction stores it
		// as the suit to match.
		patternviewbtn[0].onClick.AddListener(() => {patternviewbtnaction ("14s");});
		patternviewbtn[1].onClick.AddListener(() => {patternviewbtnaction ("14h");});
		patternviewbtn[2].onClick.AddListener(() => {patternviewbtnaction ("14d");});
		patternviewbtn[3].onClick.AddListener(() => {patternviewbtnaction ("14c");});
		alertno.onClick.AddListener(() => {alertbtnaction ("no");});
		alertyes.onClick.AddListener(() => {alertbtnaction ("yes");});
		mvsettingbtn.onClick.AddListener(() => {mvsettingbtnaction ();});
		sebackbtn.onClick.AddListener(() => {sebackbtnaction ();});
		sesoundbtn.onClick.AddListener(() => {soundbtnaction ();});
		semusicbtn.onClick.AddListener(() => {musicbtnaction ();});
		lastcardbtn.onClick.AddListener(() => {lastcardbtnaction ();});
		mvalertnobtn.onClick.AddListener(() => {mvalertnobtnaction ();});
		mvalertyesbtn.onClick.AddListener(() => {mvalertyesbtnaction ();});
		resetalertyesbtn.onClick.AddListener(() => {resetalertyesbtnaction ();});
		resetalertnobtn.onClick.AddListener(() => {resetalertnobtnaction ();});
		pickupalertokbtn.onClick.AddListener(() => {pickupalertokbtnaction ();});
		winalertplayagainbtn.onClick.AddListener(() => {winalertplayagainbtnaction ();});
		winalertmainmenubtn.onClick.AddListener(() => {winalertmainmenubtnaction ();});
		winalertokbtn.onClick.AddListener(() => {winalertokbtnaction ();});
		
		// The draw pile is every scene object tagged "notopentag" when the scene starts, so each
		// card in the deck must carry that tag.
		tempobj = GameObject.FindGameObjectsWithTag("notopentag");
		for (int i = 0; i < tempobj.Length; i++) {
			notopencard.Add(tempobj[i]);
		}
		// Only the labels of the seats in play are shown.
		if (PlayerPrefs.GetInt("playerno") == 2) {
			player1totalcard.gameObject.SetActive(true);
			player2totalcard.gameObject.SetActive(true);
			player3totalcard.gameObject.SetActive(false);
			player4totalcard.gameObject.SetActive(false);
			player5totalcard.gameObject.SetActive(false);
		}else if (PlayerPrefs.GetInt("playerno") == 3) {
			player1totalcard.gameObject.SetActive(true);
			player2totalcard.gameObject.SetActive(true);
			player3totalcard.gameObject.SetActive(true);
			player4totalcard.gameObject.SetActive(false);
			player5totalcard.gameObject.SetActive(false);
		}else if (PlayerPrefs.GetInt("playerno") == 4) {
			player1totalcard.gameObject.SetActive(true);
			player2totalcard.gameObject.SetActive(true);
			player3totalcard.gameObject.SetActive(true);
			player4totalcard.gameObject.SetActive(true);
			player5totalcard.gameObject.SetActive(false);
		}else if (PlayerPrefs.GetInt("playerno") == 5) {
			player1totalcard.gameObject.SetActive(true);
			player2totalcard.gameObject.SetActive(true);
			player3totalcard.gameObject.SetActive(true);
			player4totalcard.gameObject.SetActive(true);
			player5totalcard.gameObject.SetActive(true);
		}

		// Deals round by round, one card per seat per round: seven each for two players and five
		// each for three to five players.
		if (PlayerPrefs.GetInt("playerno") == 2) {
			for (int i = 0; i < 7; i++) {
				temppos = Camera.main.ViewportToWorldPoint(new Vector3(0.26f, 0.1f, 0f));
				temppos.z = 0f;
				playerstartcard(temppos, "player1tag");
				playerstartcard(temppos, "player2tag");
			}
		}else if (PlayerPrefs.GetInt("playerno") == 3) {
			for (int i = 0; i < 5; i++) {
				temppos = Camera.main.ViewportToWorldPoint(new Vector3(0.26f, 0.1f, 0f));
				temppos.z = 0f;
				playerstartcard(temppos, "player1tag");
				playerstartcard(temppos, "player2tag");
				playerstartcard(temppos, "player3tag");
			}
		}else if (PlayerPrefs.GetInt("playerno") == 4) {
			for (int i = 0; i < 5; i++) {
				temppos = Camera.main.ViewportToWorldPoint(new Vector3(0.26f, 0.1f, 0f));
				temppos.z = 0f;
				playerstartcard(temppos, "player1tag");
				playerstartcard(temppos, "player2tag");
				playerstartcard(temppos, "player3tag");
				playerstartcard(temppos, "player4tag");
			}
		}else if (PlayerPrefs.GetInt("playerno") == 5) {
			for (int i = 0; i < 5; i++) {
				temppos = Camera.main.ViewportToWorldPoint(new Vector3(0.26f, 0.1f, 0f));
				temppos.z = 0f;
				playerstartcard(temppos, "player1tag");
				playerstartcard(temppos, "player2tag");
				playerstartcard(temppos, "player3tag");
				playerstartcard(temppos, "player4tag");
				playerstartcard(temppos, "player5tag");
			}
		}
		setpage(player1card);
		setpage(player2card);
		setpage(player3card);
		setpage(player4card);
		setpage(player5card);

		// A random card from the draw pile becomes the first top card at viewport (0.5, 0.63).
		temppos = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.63f, 0f));
		temppos.z = 0f;
		clone = notopencard[Random.Range(0, notopencard.Count )];
		clone.tag = "opentag";
		clone.transform.position = temppos;
		opencard.Add(clone);
		notopencard.Remove(clone);
		opencard[0].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + opencard[0].name);

		// Setting playerturn to the last seat with counter 1 lets the coroutine reach 0 on its
		// first run and wrap to seat 1, so player 1 always starts. With four players, seat "4"
		// passes to "1".
		playerturn = PlayerPrefs.GetInt("playerno").ToString();
		counter = 1;
		StartCoroutine(nextturnbtnaction ());
		// The remaining draw pile is stacked at one spot, where clicks on it count as draws.
		for (int i = 0; i < notopencard.Count; i++) {
			temppos = Camera.main.ViewportToWorldPoint(new Vector3(0.9f, 0.63f, 0f));
			temppos.z = 0f;
			notopencard[i].transform.position = temppos;
		}
	}

	/// <summary>
	/// Moves one random card from the draw pile into the given seat's hand, tags it with playertag,
	/// shows its face and re-lays that hand. An empty draw pile is first refilled from every open
	/// card except the top one. If only the top card is open, nothing is drawn.
	/// </summary>
	void playerstartcard (Vector3 temppos1, string playertag) {
		if (notopencard.Count == 0) {
			if (opencard.Count > 1) {
				for (int i = 0; i < opencard.Count - 1; i++) {
					opencard[i].tag = "notopentag";
					opencard[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
					temppos = Camera.main.ViewportToWorldPoint(new Vector3(0.9f, 0.63f, 0f));
					temppos.z = 0f;
					opencard[i].transform.position = temppos;
					opencard[i].SetActive(true);
					notopencard.Add(opencard[i]);
				}
				for (int i = 0; i < opencard.Count - 1; i++) {
					opencard.Remove(opencard[i]);
				}
				clone = notopencard[Random.Range(0, notopencard.Count )];
				clone.tag = playertag;
				// The position passed in is only temporary, because setpage below moves the card
				// to its slot.
				clone.transform.position = temppos1;
				if (playertag == "player1tag") {
					player1card.Add(clone);
				}else if (playertag == "player2tag") {
					player2card.Add(clone);
				}else if (playertag == "player3tag") {
					player3card.Add(clone);
				}else if (playertag == "player4tag") {
					player4card.Add(clone);
				}else if (playertag == "player5tag") {
					player5card.Add(clone);
				}
				notopencard.Remove(clone);

				clone.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + clone.name);	
			}
		} else {
			clone = notopencard[Random.Range(0, notopencard.Count )];
			clone.tag = playertag;
			clone.transform.position = temppos1;
			if (playertag == "player1tag") {
				player1card.Add(clone);
			}else if (playertag == "player2tag") {
				player2card.Add(clone);
			}else if (playertag == "player3tag") {
				player3card.Add(clone);
			}else if (playertag == "player4tag") {
				player4card.Add(clone);
			}else if (playertag == "player5tag") {
				player5card.Add(clone);
			}
			notopencard.Remove(clone);

			clone.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + clone.name);	
		}
		if (playertag == "player1tag") {
			setpage(player1card);
		}else if (playertag == "player2tag") {
			setpage(player2card);
		}else if (playertag == "player3tag") {
			setpage(player3card);
		}else if (playertag == "player4tag") {
			setpage(player4card);
		}else if (playertag == "player5tag") {
			setpage(player5card);
		}
	}

	/// <summary>
	/// Swaps the list positions of two cards in one hand and re-lays it; both cards must be in the
	/// list.
	/// </summary>
	void swap (GameObject firstobj, GameObject lastobj, List<GameObject> playercard) {
		int first = playercard.IndexOf(firstobj);
		int last = playercard.IndexOf(lastobj);
		playercard[first] = lastobj;
		playercard[last] = firstobj;
		setpage(playercard);
	}

	/// <summary>
	/// Started on each press; after half a second it allows dragging.
	/// </summary>
	IEnumerator checkmove () {
		yield return new WaitForSeconds(0.5f);
		moveornot = true;
	}

	/// <summary>
	/// Drags the held card with the mouse and reorders the hand as it moves. Hands over 7 cards can
	/// also move vertically, but temppos1 is only updated while the pointer is between viewport y
	/// 0.09 and 0.31, so the card stays within that band. The card is drawn at z -1, in front of
	/// the others.
	/// </summary>
	void cardmovement (List<GameObject> playercard) {
		if (playercard.Count > 7) {
			if (Camera.main.ScreenToViewportPoint(Input.mousePosition).y > 0.09f) {
				if (Camera.main.ScreenToViewportPoint(Input.mousePosition).y < 0.31f) {
					temppos1 = Camera.main.ScreenToViewportPoint(Input.mousePosition);
				}
			}
			tempobjs.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ViewportToWorldPoint(temppos1).y, -1f);
		} else {
			tempobjs.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, tempobjs.transform.position.y, -1f);
		}
		// With more than 10 cards, rising above y 0.2 moves the card to index 10, the first upper-row
		// slot, by swapping it step by step.
		if (playercard.Count > 10 && playercard.IndexOf(tempobjs) < 10 && temppos1.y > 0.2f) {
			for(int i = playercard.IndexOf(tempobjs) + 1; i < 10; i++) {
				swap(tempobjs, playercard[i], playercard);
				// swap calls setpage, which overwrites temppos, so it is re-read from a card's new
				// position straight after.
				temppos = playercard[i + 1].transform.position;
			}
			swap(tempobjs, playercard[10], playercard);
			temppos = playercard[Mathf.Min(11, playercard.Count - 1)].transform.position;
		}
		// The reverse move: dropping below y 0.2 takes a card from the upper row to index 9, the
		// last lower-row slot, one swap at a time.
		if (playercard.IndexOf(tempobjs) > 9 && temppos1.y < 0.2f) {
			for(int i = playercard.IndexOf(tempobjs) - 1; i > 9; i--) {
				swap(tempobjs, playercard[i], playercard);
				temppos = playercard[i - 1].transform.position;
			}
			swap(tempobjs, playercard[9], playercard);
			temppos = playercard[8].transform.position;
		}

		// Moving more than one world unit left or right of temppos swaps the card with its
		// neighbour, and temppos then becomes its new slot. Hands of up to 10 cards use the whole
		// list. In larger hands a card moves only within its own row: indices 0 to 9 at the
		// bottom, or 10 and up at the top.
		if (playercard.Count < 11 ){
			if (tempobjs.transform.position.x < temppos.x - 1f && playercard.IndexOf(tempobjs) != 0) {
				swap(tempobjs, playercard[playercard.IndexOf(tempobjs) - 1], playercard);
				temppos = playercard[playercard.IndexOf(tempobjs)].transform.position;
			}
			if (tempobjs.transform.position.x > temppos.x + 1f && playercard.IndexOf(tempobjs) != playercard.Count - 1) {
				swap(tempobjs, playercard[playercard.IndexOf(tempobjs) + 1], playercard);
				temppos = playercard[playercard.IndexOf(tempobjs)].transform.position;
			}
		}else if (playercard.IndexOf(tempobjs) < 10) {
			if (tempobjs.transform.position.x < temppos.x - 1f && playercard.IndexOf(tempobjs) != 0) {
				swap(tempobjs, playercard[playercard.IndexOf(tempobjs) - 1], playercard);
				temppos = playercard[playercard.IndexOf(tempobjs)].transform.position;
			}
			if (tempobjs.transform.position.x > temppos.x + 1f && playercard.IndexOf(tempobjs) != 9) {
				swap(tempobjs, playercard[playercard.IndexOf(tempobjs) + 1], playercard);
				temppos = playercard[playercard.IndexOf(tempobjs)].transform.position;
			}
		} else {
			if (tempobjs.transform.position.x < temppos.x - 1f && playercard.IndexOf(tempobjs) != 10) {
				swap(tempobjs, playercard[playercard.IndexOf(tempobjs) - 1], playercard);
				temppos = playercard[playercard.IndexOf(tempobjs)].transform.position;
			}
			if (tempobjs.transform.position.x > temppos.x + 1f && playercard.IndexOf(tempobjs) != playercard.Count - 1) {
				swap(tempobjs, playercard[playercard.IndexOf(tempobjs) + 1], playercard);
				temppos = playercard[playercard.IndexOf(tempobjs)].transform.position;
			}
		}
	}

	/// <summary>
	/// Turns an index in won into a place label; "0" becomes "1st" up to "3" for "4th", and any
	/// other string comes back unchanged.
	/// </summary>
	string giveno (string place) {
		if (place == "0") {
			place = "1st";
		}else if (place == "1") {
			place = "2nd";
		}else if (place == "2") {
			place = "3rd";
		}else if (place == "3") {
			place = "4th";
		}
		return place;
	}
	
	// Update is called once per frame
	void Update () {
		timers += Time.deltaTime;

		// Clearing this means the next 8 played starts a new skip count at 1 instead of adding to
		// an old one.
		if (card8enabled == 0) {
			card8have = string.Empty;
		}
		// arrowimg needs five entries; only the current seat's arrow is shown.
		for (int i = 0; i < 5; i++) {
			if ((i + 1).ToString() == playerturn) {
				arrowimg[i].SetActive(true);
			} else {
				arrowimg[i].SetActive(false);
			}
		}

		// Escape opens the quit alert, and alertbtnaction handles the answer.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			alertview.SetActive(true);
		}
		player1totalcard.text = PlayerPrefs.GetString("p1username") + ": " + player1card.Count.ToString();
		player2totalcard.text = PlayerPrefs.GetString("p2username") + ": " + player2card.Count.ToString();
		player3totalcard.text = PlayerPrefs.GetString("p3username") + ": " + player3card.Count.ToString();
		player4totalcard.text = PlayerPrefs.GetString("p4username") + ": " + player4card.Count.ToString();
		player5totalcard.text = PlayerPrefs.GetString("p5username") + ": " + player5card.Count.ToString();
		
		// The labels are rebuilt on every frame: a finished seat shows its place, so a seat at
		// index 1 in won shows "(2nd)", and any other seat shows its hand size.
		bool playerwon = false;
		foreach (string i in won) {
			if (i.Contains("1")) {
				playerwon = true;
			}
		}
		if (playerwon) {
			player1totalcard.text = PlayerPrefs.GetString("p1username") + ": " + "(" + giveno(won.IndexOf("1").ToString()) + ")";
		} else {
			player1totalcard.text = PlayerPrefs.GetString("p1username") + ": " + player1card.Count.ToString();
		}
		playerwon = false;
		foreach (string i in won) {
			if (i.Contains("2")) {
				playerwon = true;
			}
		}
		if (playerwon) {
			player2totalcard.text = PlayerPrefs.GetString("p2username") + ": " + "(" + giveno(won.IndexOf("2").ToString()) + ")";
		} else {
			player2totalcard.text = PlayerPrefs.GetString("p2username") + ": " + player2card.Count.ToString();
		}
		playerwon = false;
		foreach (string i in won) {
			if (i.Contains("3")) {
				playerwon = true;
			}
		}
		if (playerwon) {
			player3totalcard.text = PlayerPrefs.GetString("p3username") + ": " + "(" + giveno(won.IndexOf("3").ToString()) + ")";
		} else {
			player3totalcard.text = PlayerPrefs.GetString("p3username") + ": " + player3card.Count.ToString();
		}
		playerwon = false;
		foreach (string i in won) {
			if (i.Contains("4")) {
				playerwon = true;
			}
		}
		if (playerwon) {
			player4totalcard.text = PlayerPrefs.GetString("p4username") + ": " + "(" + giveno(won.IndexOf("4").ToString()) + ")";
		} else {
			player4totalcard.text = PlayerPrefs.GetString("p4username") + ": " + player4card.Count.ToString();
		}
		playerwon = false;
		foreach (string i in won) {
			if (i.Contains("5")) {
				playerwon = true;
			}
		}
		if (playerwon) {
			player5totalcard.text = PlayerPrefs.GetString("p5username") + ": " + "(" + giveno(won.IndexOf("5").ToString()) + ")";
		} else {
			player5totalcard.text = PlayerPrefs.GetString("p5username") + ": " + player5card.Count.ToString();
		}

		// The last-card button shows the current seat's flag.
		if (playerturn == "1") {
			if (p1lc == true) {
				lastcardbtn.GetComponent<Image>().sprite = lcpressed;
			}else {
				lastcardbtn.GetComponent<Image>().sprite = lcdontpressed;
			}
		} else if (playerturn == "2") {
			if (p2lc == true) {
				lastcardbtn.GetComponent<Image>().sprite = lcpressed;
			}else {
				lastcardbtn.GetComponent<Image>().sprite = lcdontpressed;
			}
		} else if (playerturn == "3") {
			if (p3lc == true) {
				lastcardbtn.GetComponent<Image>().sprite = lcpressed;
			}else {
				lastcardbtn.GetComponent<Image>().sprite = lcdontpressed;
			}
		} else if (playerturn == "4") {
			if (p4lc == true) {
				lastcardbtn.GetComponent<Image>().sprite = lcpressed;
			}else {
				lastcardbtn.GetComponent<Image>().sprite = lcdontpressed;
			}
		} else if (playerturn == "5") {
			if (p5lc == true) {
				lastcardbtn.GetComponent<Image>().sprite = lcpressed;
			}else {
				lastcardbtn.GetComponent<Image>().sprite = lcdontpressed;
			}
		}

		// Any seat with its flag set gets "LC" added after its label.
		if (p1lc == true) {
			player1totalcard.text = player1totalcard.text + "  " + "LC";
		}
		if (p2lc == true) {
			player2totalcard.text = player2totalcard.text + "  " + "LC";
		}
		if (p3lc == true) {
			player3totalcard.text = player3totalcard.text + "  " + "LC";
		}
		if (p4lc == true) {
			player4totalcard.text = player4totalcard.text + "  " + "LC";
		}
		if (p5lc == true) {
			player5totalcard.text = player5totalcard.text + "  " + "LC";
		}
		
		EventSystem current = EventSystem.current;
		// Input is read only while game is "play" and the pointer is not over a UI element, so a
		// button click never also hits a card.
		if (game == "play" && !current.IsPointerOverGameObject()) {
			if (Input.GetMouseButtonDown(0)) {
				// A ray with zero direction returns the 2D collider under the pointer. The press
				// records that object, its starting position and its viewport position, and starts
				// the half-second hold timer.
				RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
				if (hit.collider != null) {
					tempobjs = hit.collider.gameObject;
					temppos = tempobjs.transform.position;
					temppos1 = Camera.main.WorldToViewportPoint(tempobjs.transform.position);

					moveornot = false;
					StartCoroutine(checkmove());
				}
			}

			// Dragging applies only to cards that carry a hand tag.
			if (Input.GetMouseButton(0) && moveornot) {
				if (tempobjs != null && tempobjs.tag == "player1tag") {
					cardmovement(player1card);
				}
				if (tempobjs != null && tempobjs.tag == "player2tag") {
					cardmovement(player2card);
				}
				if (tempobjs != null && tempobjs.tag == "player3tag") {
					cardmovement(player3card);
				}
				if (tempobjs != null && tempobjs.tag == "player4tag") {
					cardmovement(player4card);
				}
				if (tempobjs != null && tempobjs.tag == "player5tag") {
					cardmovement(player5card);
				}
			}
			if (Input.GetMouseButtonUp(0)) {
				if (tempobjs != null) {
					// A release counts as a click only if the card is still exactly at its
					// recorded position, which means it was not dragged.
					if (tempobjs.transform.position == temppos) {
						RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
						if (hit.collider != null) {
							// Clicking the draw pile before any card has been played this turn
							// draws one card and ends the turn.
							if (hit.collider.tag == "notopentag" && deckcardenabled == 0) {
								btnsound.GetComponent<AudioSource>().Play();
								if (playerturn == "1") {
									playerstartcard(temppos, "player1tag");
									setpage(player1card);
									counter = 6;
									StartCoroutine(nextturnbtnaction());
								}else if (playerturn == "2") {
									playerstartcard(temppos, "player2tag");
									setpage(player2card);
									counter = 6;
									StartCoroutine(nextturnbtnaction());
								}else if (playerturn == "3") {
									playerstartcard(temppos, "player3tag");
									setpage(player3card);
									counter = 6;
									StartCoroutine(nextturnbtnaction());
								}else if (playerturn == "4") {
									playerstartcard(temppos, "player4tag");
									setpage(player4card);
									counter = 6;
									StartCoroutine(nextturnbtnaction());
								}else if (playerturn == "5") {
									playerstartcard(temppos, "player5tag");
									setpage(player5card);
									counter = 6;
									StartCoroutine(nextturnbtnaction());
								}
							}else if (hit.collider.tag == "player1tag") {
								clone = opencard[opencard.Count - 1];
								if (card8enabled != 0 && deckcardenabled == 0) {
									if (hit.collider.gameObject.name.Substring(0, clone.name.Length - 1) == "8") {
										if (card8have == playerturn) {
											card8enabled++;
										} else {
											card8enabled = 1;
										}
										if (deckcardenabled == 0) {
											svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
										}
										card8have = playerturn;
										btnsound.GetComponent<AudioSource>().Play();
										normalprevious2(hit.collider.gameObject, player1card, clone.name);
										deckcardenabled = 1;
									}
								} else if (card2enabled != 0) {
									// The first counter card of a turn also raises svcounter.
									if (hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "2") {
										if (deckcardenabled == 0) {
											svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
										}
										card2enabled += 2;										
										btnsound.GetComponent<AudioSource>().Play();
										normalprevious2(hit.collider.gameObject, player1card, clone.name);
										deckcardenabled = 1;
									} else if (hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "11" && hit.collider.gameObject.name.Substring(hit.collider.gameObject.name.Length - 1, 1) == "c" || hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "11" && hit.collider.gameObject.name.Substring(hit.collider.gameObject.name.Length - 1, 1) == "s") {
										if (deckcardenabled == 0) {
											svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
										}
										card2enabled += 5;
										btnsound.GetComponent<AudioSource>().Play();
										normalprevious2(hit.collider.gameObject, player1card, clone.name);
										deckcardenabled = 1;
									} else if (hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "11" && hit.collider.gameObject.name.Substring(hit.collider.gameObject.name.Length - 1, 1) == "d" || hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "11" && hit.collider.gameObject.name.Substring(hit.collider.gameObject.name.Length - 1, 1) == "h") {
										card2enabled = 0;
										btnsound.GetComponent<AudioSource>().Play();
										normalprevious2(hit.collider.gameObject, player1card, clone.name);
										deckcardenabled = 1;
										svblocks.text = (int.Parse(svblocks.text) + 1).ToString();
									} else if (deckcardenabled == 1) {
										normalprevious(hit.collider.gameObject, player1card, clone.name);
									}
								}else if (chosensuit.Count == 0) {
									normalprevious(hit.collider.gameObject, player1card, clone.name);
								}else {
									normalprevious(hit.collider.gameObject, player1card, chosensuit[0]);
								}
							}else if (hit.collider.tag == "player2tag") {
								clone = opencard[opencard.Count - 1];
								if (card8enabled != 0 && deckcardenabled == 0) {
									if (hit.collider.gameObject.name.Substring(0, clone.name.Length - 1) == "8") {
										if (card8have == playerturn) {
											card8enabled++;
										} else {
											card8enabled = 1;
										}
										if (deckcardenabled == 0) {
											svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
										}
										card8have = playerturn;
										btnsound.GetComponent<AudioSource>().Play();
										normalprevious2(hit.collider.gameObject, player2card, clone.name);
										deckcardenabled = 1;
									}
								} else if (card2enabled != 0) {
									if (hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "2") {
										if (deckcardenabled == 0) {
											svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
										}
										card2enabled += 2;										
										btnsound.GetComponent<AudioSource>().Play();
										normalprevious2(hit.collider.gameObject, player2card, clone.name);
										deckcardenabled = 1;
									} else if (hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "11" && hit.collider.gameObject.name.Substring(hit.collider.gameObject.name.Length - 1, 1) == "c" || hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "11" && hit.collider.gameObject.name.Substring(hit.collider.gameObject.name.Length - 1, 1) == "s") {
										if (deckcardenabled == 0) {
											svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
										}
										card2enabled += 5;
										btnsound.GetComponent<AudioSource>().Play();
										normalprevious2(hit.collider.gameObject, player2card, clone.name);
										deckcardenabled = 1;
									} else if (hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "11" && hit.collider.gameObject.name.Substring(hit.collider.gameObject.name.Length - 1, 1) == "d" || hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "11" && hit.collider.gameObject.name.Substring(hit.collider.gameObject.name.Length - 1, 1) == "h") {
										card2enabled = 0;
										btnsound.GetComponent<AudioSource>().Play();
										normalprevious2(hit.collider.gameObject, player2card, clone.name);
										deckcardenabled = 1;
										svblocks.text = (int.Parse(svblocks.text) + 1).ToString();
									} else if (deckcardenabled == 1) {
										normalprevious(hit.collider.gameObject, player2card, clone.name);
									}
								}else if (chosensuit.Count == 0) {
									normalprevious(hit.collider.gameObject, player2card, clone.name);
								}else {
									normalprevious(hit.collider.gameObject, player2card, chosensuit[0]);
								}
							}else if (hit.collider.tag == "player3tag") {
								clone = opencard[opencard.Count - 1];
								if (card8enabled != 0 && deckcardenabled == 0) {
									if (hit.collider.gameObject.name.Substring(0, clone.name.Length - 1) == "8") {
										if (card8have == playerturn) {
											card8enabled++;
										} else {
											card8enabled = 1;
										}
										if (deckcardenabled == 0) {
											svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
										}
										card8have = playerturn;
										btnsound.GetComponent<AudioSource>().Play();
										normalprevious2(hit.collider.gameObject, player3card, clone.name);
										deckcardenabled = 1;
									}
								} else if (card2enabled != 0) {
									if (hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "2") {
										if (deckcardenabled == 0) {
											svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
										}
										card2enabled += 2;										
										btnsound.GetComponent<AudioSource>().Play();
										normalprevious2(hit.collider.gameObject, player3card, clone.name);
										deckcardenabled = 1;
									} else if (hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "11" && hit.collider.gameObject.name.Substring(hit.collider.gameObject.name.Length - 1, 1) == "c" || hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "11" && hit.collider.gameObject.name.Substring(hit.collider.gameObject.name.Length - 1, 1) == "s") {
										if (deckcardenabled == 0) {
											svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
										}
										card2enabled += 5;
										btnsound.GetComponent<AudioSource>().Play();
										normalprevious2(hit.collider.gameObject, player3card, clone.name);
										deckcardenabled = 1;
									} else if (hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "11" && hit.collider.gameObject.name.Substring(hit.collider.gameObject.name.Length - 1, 1) == "d" || hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "11" && hit.collider.gameObject.name.Substring(hit.collider.gameObject.name.Length - 1, 1) == "h") {
										card2enabled = 0;
										btnsound.GetComponent<AudioSource>().Play();
										normalprevious2(hit.collider.gameObject, player3card, clone.name);
										deckcardenabled = 1;
										svblocks.text = (int.Parse(svblocks.text) + 1).ToString();
									} else if (deckcardenabled == 1) {
										normalprevious(hit.collider.gameObject, player3card, clone.name);
									}
								}else if (chosensuit.Count == 0) {
									normalprevious(hit.collider.gameObject, player3card, clone.name);
								}else {
									normalprevious(hit.collider.gameObject, player3card, chosensuit[0]);
								}
							}else if (hit.collider.tag == "player4tag") {
								clone = opencard[opencard.Count - 1];
								if (card8enabled != 0 && deckcardenabled == 0) {
									if (hit.collider.gameObject.name.Substring(0, clone.name.Length - 1) == "8") {
										if (card8have == playerturn) {
											card8enabled++;
										} else {
											card8enabled = 1;
										}
										if (deckcardenabled == 0) {
											svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
										}
										card8have = playerturn;
										btnsound.GetComponent<AudioSource>().Play();
										normalprevious2(hit.collider.gameObject, player4card, clone.name);
										deckcardenabled = 1;
									}
								} else if (card2enabled != 0) {
									if (hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "2") {
										if (deckcardenabled == 0) {
											svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
										}
										card2enabled += 2;										
										btnsound.GetComponent<AudioSource>().Play();
										normalprevious2(hit.collider.gameObject, player4card, clone.name);
										deckcardenabled = 1;
									} else if (hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "11" && hit.collider.gameObject.name.Substring(hit.collider.gameObject.name.Length - 1, 1) == "c" || hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "11" && hit.collider.gameObject.name.Substring(hit.collider.gameObject.name.Length - 1, 1) == "s") {
										if (deckcardenabled == 0) {
											svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
										}
										card2enabled += 5;
										btnsound.GetComponent<AudioSource>().Play();
										normalprevious2(hit.collider.gameObject, player4card, clone.name);
										deckcardenabled = 1;
									} else if (hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "11" && hit.collider.gameObject.name.Substring(hit.collider.gameObject.name.Length - 1, 1) == "d" || hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "11" && hit.collider.gameObject.name.Substring(hit.collider.gameObject.name.Length - 1, 1) == "h") {
										card2enabled = 0;
										btnsound.GetComponent<AudioSource>().Play();
										normalprevious2(hit.collider.gameObject, player4card, clone.name);
										deckcardenabled = 1;
										svblocks.text = (int.Parse(svblocks.text) + 1).ToString();
									} else if (deckcardenabled == 1) {
										normalprevious(hit.collider.gameObject, player4card, clone.name);
									}
								}else if (chosensuit.Count == 0) {
									normalprevious(hit.collider.gameObject, player4card, clone.name);
								}else {
									normalprevious(hit.collider.gameObject, player4card, chosensuit[0]);
								}
							}else if (hit.collider.tag == "player5tag") {
								clone = opencard[opencard.Count - 1];
								if (card8enabled != 0 && deckcardenabled == 0) {
									if (hit.collider.gameObject.name.Substring(0, clone.name.Length - 1) == "8") {
										if (card8have == playerturn) {
											card8enabled++;
										} else {
											card8enabled = 1;
										}
										if (deckcardenabled == 0) {
											svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
										}
										card8have = playerturn;
										btnsound.GetComponent<AudioSource>().Play();
										normalprevious2(hit.collider.gameObject, player5card, clone.name);
										deckcardenabled = 1;
									}
								} else if (card2enabled != 0) {
									if (hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "2") {
										if (deckcardenabled == 0) {
											svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
										}
										card2enabled += 2;										
										btnsound.GetComponent<AudioSource>().Play();
										normalprevious2(hit.collider.gameObject, player5card, clone.name);
										deckcardenabled = 1;
									} else if (hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "11" && hit.collider.gameObject.name.Substring(hit.collider.gameObject.name.Length - 1, 1) == "c" || hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "11" && hit.collider.gameObject.name.Substring(hit.collider.gameObject.name.Length - 1, 1) == "s") {
										if (deckcardenabled == 0) {
											svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
										}
										card2enabled += 5;
										btnsound.GetComponent<AudioSource>().Play();
										normalprevious2(hit.collider.gameObject, player5card, clone.name);
										deckcardenabled = 1;
									} else if (hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "11" && hit.collider.gameObject.name.Substring(hit.collider.gameObject.name.Length - 1, 1) == "d" || hit.collider.gameObject.name.Substring(0, hit.collider.gameObject.name.Length - 1) == "11" && hit.collider.gameObject.name.Substring(hit.collider.gameObject.name.Length - 1, 1) == "h") {
										card2enabled = 0;
										btnsound.GetComponent<AudioSource>().Play();
										normalprevious2(hit.collider.gameObject, player5card, clone.name);
										deckcardenabled = 1;
										svblocks.text = (int.Parse(svblocks.text) + 1).ToString();
									} else if (deckcardenabled == 1) {
										normalprevious(hit.collider.gameObject, player5card, clone.name);
									}
								}else if (chosensuit.Count == 0) {
									normalprevious(hit.collider.gameObject, player5card, clone.name);
								}else {
									normalprevious(hit.collider.gameObject, player5card, chosensuit[0]);
								}
							}						
						}
					}
					// After a release the hand is re-laid, so a dragged card drops into its slot.
					if (tempobjs != null && tempobjs.tag == "player1tag") {
						setpage(player1card);
					}
					if (tempobjs != null && tempobjs.tag == "player2tag") {
						setpage(player2card);
					}
					if (tempobjs != null && tempobjs.tag == "player3tag") {
						setpage(player3card);
					}
					if (tempobjs != null && tempobjs.tag == "player4tag") {
						setpage(player4card);
					}
					if (tempobjs != null && tempobjs.tag == "player5tag") {
						setpage(player5card);
					}
					tempobjs = null;
				}
			}
		}
	}

	/// <summary>
	/// Checks a card played after the player has already played this turn. After a 14 only a 13, 2
	/// or 14 may follow; after a 2 only a 14, 3 or 2 may follow; otherwise the rank must be equal
	/// or one away, so after a 7 a 6, 7 or 8 may follow. The first play of a turn skips these
	/// checks. normalprevious1 still requires a matching rank or suit, so after a 7h an 8h is
	/// played but an 8s is ignored.
	/// </summary>
	void normalprevious (GameObject temp, List<GameObject> playercard, string previouscard) {
		if (deckcardenabled == 1) {
			// int.Parse needs the rank part of both names to be numeric; a chosen "14x" name reads
			// as rank 14.
			if (int.Parse(previouscard.Substring(0, previouscard.Length - 1)) == 14) {
				if (int.Parse(temp.name.Substring(0, temp.name.Length - 1)) == 13 || int.Parse(temp.name.Substring(0, temp.name.Length - 1)) == 2 || int.Parse(temp.name.Substring(0, temp.name.Length - 1)) == 14) {
					normalprevious1(temp, playercard, previouscard);
				}
			}else if (int.Parse(previouscard.Substring(0, previouscard.Length - 1)) == 2) {
				if (int.Parse(temp.name.Substring(0, temp.name.Length - 1)) == 14 || int.Parse(temp.name.Substring(0, temp.name.Length - 1)) == 3 || int.Parse(temp.name.Substring(0, temp.name.Length - 1)) == 2) {
					normalprevious1(temp, playercard, previouscard);
				}
			}else if (int.Parse(temp.name.Substring(0, temp.name.Length - 1)) == int.Parse(previouscard.Substring(0, previouscard.Length - 1)) + 1 || int.Parse(temp.name.Substring(0, temp.name.Length - 1)) == int.Parse(previouscard.Substring(0, previouscard.Length - 1)) - 1 || int.Parse(temp.name.Substring(0, temp.name.Length - 1)) == int.Parse(previouscard.Substring(0, previouscard.Length - 1))) {
				normalprevious1(temp, playercard, previouscard);
			}
		} else {
			normalprevious1(temp, playercard, previouscard);
		}
	}

	/// <summary>
	/// Puts a played card on the open pile at viewport (0.5, 0.63), updates the play stats, moves
	/// the earlier open cards face down to the draw pile and re-lays the hand. It then checks
	/// whether the current seat has just emptied its hand.
	/// </summary>
	void normalprevious2 (GameObject temp, List<GameObject> playercard, string previouscard) {
		temp.tag = "opentag";
		
		// Clearing chosensuit drops any suit chosen with a 14, so the next comparison uses the real
		// top card's name.
		chosensuit.Clear();
		temppos = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.63f, 0f));
		temppos.z = 0f;
		temp.transform.position = temppos;
		playercard.Remove(temp);
		opencard.Add(temp);

		// For example, a third card in one turn makes highestcard 3, and a stored best of 2
		// becomes 3.
		highestcard++;
		if (highestcard > int.Parse(svhighestcardcombination.text)) {
			svhighestcardcombination.text = highestcard.ToString();
		}
		svtotalcardplayed.text = (int.Parse(svtotalcardplayed.text) + 1).ToString();

		for (int i = 0; i < opencard.Count; i++) {
			Debug.Log(opencard[i].tag);
		}
		// Only the top card stays face up; the earlier open cards go back to the draw pile
		// position and can be drawn again.
		if (opencard.Count > 1) {
			for (int i = 0; i < opencard.Count - 1; i++) {
				opencard[i].tag = "notopentag";
				opencard[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
				temppos = Camera.main.ViewportToWorldPoint(new Vector3(0.9f, 0.63f, 0f));
				temppos.z = 0f;
				opencard[i].transform.position = temppos;
				opencard[i].SetActive(true);
				notopencard.Add(opencard[i]);
			}
			for (int i = 0; i < opencard.Count - 1; i++) {
				opencard.Remove(opencard[i]);
			}
		}
		for (int i = 0; i < opencard.Count; i++) {
			Debug.Log("aa" + opencard[i].tag);
		}

		// Cleared on every play so that it only holds after the penalty draw below.
		lastcardisone = false;
		setpage(playercard);
		if (playerturn == "1") {
			bool playerwon = false;
			foreach (string i in won) {
				if (i.Contains("1")) {
					playerwon = true;
				}
			}
			// A seat finishes when its hand is empty and it is not already in won. If the last
			// card was a 2, 8, 11, 13 or 14, the seat must draw one card, which counts as a forced
			// pickup, and its hand is hidden. The turn then ends by countdown, except after a 14,
			// where a suit button ends it. Otherwise the seat joins won.
			if (player1card.Count == 0 && playerwon == false) {
				GameObject lastcardplayed = opencard[opencard.Count - 1];
				if (lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "2" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "8" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "11" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "13" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "14") {
					svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + 1).ToString();
					playerstartcard(temppos, "player1tag");
					lastcardisone = true;
					setpage(player1card);
					for(int i = 0; i < player1card.Count; i++) {
						player1card[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
					}
					if (lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) != "14") {
						counter = 6;
						StartCoroutine(nextturnbtnaction());
					}
				} else {
				won.Add("1");
					// When won holds all but one seat, only one player is left and the final alert
					// is shown; otherwise the alert whose OK carries play on to the next seat is
					// shown.
					if (won.Count == PlayerPrefs.GetInt("playerno") - 1) {
						winalerttext.text = PlayerPrefs.GetString("p1username") + " WINS!";
						winalertview.SetActive(true);
						winsound.GetComponent<AudioSource>().Play();
					}else {
						winalerttext1.text = PlayerPrefs.GetString("p1username") + " WINS!";
						winalertview1.SetActive(true);
						winsound.GetComponent<AudioSource>().Play();
					}
				}
			}
		}else if (playerturn == "2") {
			bool playerwon = false;
			foreach (string i in won) {
				if (i.Contains("2")) {
					playerwon = true;
				}
			}
			if (player2card.Count == 0 && playerwon == false) {
				GameObject lastcardplayed = opencard[opencard.Count - 1];
				if (lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "2" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "8" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "11" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "13" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "14") {
					svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + 1).ToString();
					playerstartcard(temppos, "player2tag");
					lastcardisone = true;
					setpage(player2card);
					for(int i = 0; i < player2card.Count; i++) {
						player2card[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
					}
					if (lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) != "14") {
						counter = 6;
						StartCoroutine(nextturnbtnaction());
					}
				} else {
				won.Add("2");
					if (won.Count == PlayerPrefs.GetInt("playerno") - 1) {
						winalerttext.text = PlayerPrefs.GetString("p2username") + " WINS!";
						winalertview.SetActive(true);
						winsound.GetComponent<AudioSource>().Play();
					}else {
						winalerttext1.text = PlayerPrefs.GetString("p2username") + " WINS!";
						winalertview1.SetActive(true);
						winsound.GetComponent<AudioSource>().Play();
					}
				}
			}
		}else if (playerturn == "3") {
			bool playerwon = false;
			foreach (string i in won) {
				if (i.Contains("3")) {
					playerwon = true;
				}
			}
			if (player3card.Count == 0 && playerwon == false) {
				GameObject lastcardplayed = opencard[opencard.Count - 1];
				if (lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "2" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "8" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "11" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "13" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "14") {
					svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + 1).ToString();
					playerstartcard(temppos, "player3tag");
					lastcardisone = true;
					setpage(player3card);
					for(int i = 0; i < player3card.Count; i++) {
						player3card[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
					}
					if (lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) != "14") {
						counter = 6;
						StartCoroutine(nextturnbtnaction());
					}
				} else {
				won.Add("3");
					if (won.Count == PlayerPrefs.GetInt("playerno") - 1) {
						winalerttext.text = PlayerPrefs.GetString("p3username") + " WINS!";
						winalertview.SetActive(true);
						winsound.GetComponent<AudioSource>().Play();
					}else {
						winalerttext1.text = PlayerPrefs.GetString("p3username") + " WINS!";
						winalertview1.SetActive(true);
						winsound.GetComponent<AudioSource>().Play();
					}
				}
			}
		}else if (playerturn == "4") {
			bool playerwon = false;
			foreach (string i in won) {
				if (i.Contains("4")) {
					playerwon = true;
				}
			}
			if (player4card.Count == 0 && playerwon == false) {
				GameObject lastcardplayed = opencard[opencard.Count - 1];
				if (lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "2" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "8" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "11" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "13" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "14") {
					svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + 1).ToString();
					playerstartcard(temppos, "player4tag");
					lastcardisone = true;
					setpage(player4card);
					for(int i = 0; i < player4card.Count; i++) {
						player4card[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
					}
					if (lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) != "14") {
						counter = 6;
						StartCoroutine(nextturnbtnaction());
					}
				} else {
				won.Add("4");
					if (won.Count == PlayerPrefs.GetInt("playerno") - 1) {
						winalerttext.text = PlayerPrefs.GetString("p4username") + " WINS!";
						winalertview.SetActive(true);
						winsound.GetComponent<AudioSource>().Play();
					}else {
						winalerttext1.text = PlayerPrefs.GetString("p4username") + " WINS!";
						winalertview1.SetActive(true);
						winsound.GetComponent<AudioSource>().Play();
					}
				}
			}
		}else if (playerturn == "5") {
			bool playerwon = false;
			foreach (string i in won) {
				if (i.Contains("5")) {
					playerwon = true;
				}
			}
			if (player5card.Count == 0 && playerwon == false) {
				GameObject lastcardplayed = opencard[opencard.Count - 1];
				if (lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "2" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "8" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "11" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "13" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "14") {
					svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + 1).ToString();
					playerstartcard(temppos, "player5tag");
					lastcardisone = true;
					setpage(player5card);
					for(int i = 0; i < player5card.Count; i++) {
						player5card[i].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
					}
					if (lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) != "14") {
						counter = 6;
						StartCoroutine(nextturnbtnaction());
					}
				} else {
				won.Add("5");
					if (won.Count == PlayerPrefs.GetInt("playerno") - 1) {
						winalerttext.text = PlayerPrefs.GetString("p5username") + " WINS!";
						winalertview.SetActive(true);
						winsound.GetComponent<AudioSource>().Play();
					}else {
						winalerttext1.text = PlayerPrefs.GetString("p5username") + " WINS!";
						winalertview1.SetActive(true);
						winsound.GetComponent<AudioSource>().Play();
					}
				}
			}
		}
	}
	/// <summary>
	/// Applies one card's effect and then moves it to the pile through normalprevious2. Card names
	/// are a rank followed by one suit letter (s, h, d or c), so Substring(0, Length - 1) gives the
	/// rank and the last character gives the suit. previouscard is the top card's name, or the chosen
	/// "14x" name after a suit pick.
	/// </summary>
	void normalprevious1 (GameObject temp, List<GameObject> playercard, string previouscard) {
		// As the first play of a turn, and while no 13 is in effect, a 14 is accepted on any top
		// card. It clears pending pickups and skips, highlights the suit button of the 14's own
		// suit and opens the suit picker.
		if (deckcardenabled == 0 && temp.name.Substring(0, temp.name.Length - 1) == "14" && card13enabled == 0) {
			deckcardenabled = 1;
			card2enabled = 0;
			card8enabled = 0;
			if (temp.name.Substring(temp.name.Length - 1, 1) == "s") {
				patternviewbtn[0].GetComponent<Image>().color = new Color(254/255f, 191/255f, 0f, 1f);
				patternviewbtn[1].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				patternviewbtn[2].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				patternviewbtn[3].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
			} else if (temp.name.Substring(temp.name.Length - 1, 1) == "h") {
				patternviewbtn[1].GetComponent<Image>().color = new Color(254/255f, 191/255f, 0f, 1f);
				patternviewbtn[0].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				patternviewbtn[2].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				patternviewbtn[3].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
			} else if (temp.name.Substring(temp.name.Length - 1, 1) == "d") {
				patternviewbtn[2].GetComponent<Image>().color = new Color(254/255f, 191/255f, 0f, 1f);
				patternviewbtn[1].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				patternviewbtn[0].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				patternviewbtn[3].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
			} else if (temp.name.Substring(temp.name.Length - 1, 1) == "c") {
				patternviewbtn[3].GetComponent<Image>().color = new Color(254/255f, 191/255f, 0f, 1f);
				patternviewbtn[1].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				patternviewbtn[2].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				patternviewbtn[0].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
			}
			patternview.SetActive(true);
			btnsound.GetComponent<AudioSource>().Play();
			normalprevious2(temp, playercard, previouscard);
		}else if (temp.name.Substring(0, temp.name.Length - 1) == previouscard.Substring(0, previouscard.Length - 1) || temp.name.Substring(temp.name.Length - 1, 1) == previouscard.Substring(previouscard.Length - 1, 1)) {
			// A 13 leaves deckcardenabled at 0, so its player still counts as not having played:
			// they may draw, and ending the turn forces a draw. card13enabled also blocks the 14
			// shortcut above until another card clears it.
			if (temp.name.Substring(0, temp.name.Length - 1) == "13") {
				card13enabled = 1;
				deckcardenabled = 0;
				card2enabled = 0;
				card8enabled = 0;
			} else if (temp.name.Substring(0, temp.name.Length - 1) == "2") {
				card13enabled = 0;
				deckcardenabled = 1;
				// Each 2 adds two cards to the pending pickup, so two 2s in a row leave 4 for the
				// next seat.
				card2enabled = card2enabled + 2;
				card8enabled = 0;
			} else if (temp.name.Substring(0, temp.name.Length - 1) == "11" && temp.name.Substring(temp.name.Length - 1, 1) == "c" || temp.name.Substring(0, temp.name.Length - 1) == "11" && temp.name.Substring(temp.name.Length - 1, 1) == "s") {
				card13enabled = 0;
				deckcardenabled = 1;
				card2enabled = card2enabled + 5;
				card8enabled = 0;
			} else if (temp.name.Substring(0, temp.name.Length - 1) == "11" && temp.name.Substring(temp.name.Length - 1, 1) == "d" || temp.name.Substring(0, temp.name.Length - 1) == "11" && temp.name.Substring(temp.name.Length - 1, 1) == "h") {
				card13enabled = 0;
				deckcardenabled = 1;
				card2enabled = 0;
				card8enabled = 0;
				svblocks.text = (int.Parse(svblocks.text) + 1).ToString();
			} else if (temp.name.Substring(0, temp.name.Length - 1) == "8") {
				card13enabled = 0;
				deckcardenabled = 1;
				card2enabled = 0;
				// Repeated 8s from the same seat raise the skip count, and an 8 from a new seat
				// restarts it at 1.
				if (card8have == playerturn) {
					card8enabled++;
				} else {
					card8enabled = 1;
				}
				card8have = playerturn;
			} else if (temp.name.Substring(0, temp.name.Length - 1) == "14") {
				card13enabled = 0;
				deckcardenabled = 1;
				card2enabled = 0;
				card8enabled = 0;
				if (temp.name.Substring(temp.name.Length - 1, 1) == "s") {
					patternviewbtn[0].GetComponent<Image>().color = new Color(254/255f, 191/255f, 0f, 1f);
					patternviewbtn[1].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
					patternviewbtn[2].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
					patternviewbtn[3].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				} else if (temp.name.Substring(temp.name.Length - 1, 1) == "h") {
					patternviewbtn[1].GetComponent<Image>().color = new Color(254/255f, 191/255f, 0f, 1f);
					patternviewbtn[0].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
					patternviewbtn[2].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
					patternviewbtn[3].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				} else if (temp.name.Substring(temp.name.Length - 1, 1) == "d") {
					patternviewbtn[2].GetComponent<Image>().color = new Color(254/255f, 191/255f, 0f, 1f);
					patternviewbtn[1].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
					patternviewbtn[0].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
					patternviewbtn[3].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				} else if (temp.name.Substring(temp.name.Length - 1, 1) == "c") {
					patternviewbtn[3].GetComponent<Image>().color = new Color(254/255f, 191/255f, 0f, 1f);
					patternviewbtn[1].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
					patternviewbtn[2].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
					patternviewbtn[0].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
				}
				patternview.SetActive(true);
			} else {
				card13enabled = 0;
				deckcardenabled = 1;
				card2enabled = 0;
				card8enabled = 0;
			}
			btnsound.GetComponent<AudioSource>().Play();
			normalprevious2(temp, playercard, previouscard);
		}
	}

	/// <summary>
	/// Lays out a hand and writes the shared temppos, so after any call temppos holds the last
	/// card's slot. Up to 10 cards form one centred row at viewport y 0.12, spaced 0.1 apart. An
	/// even count n starts at 0.55 - (n / 2) * 0.1, so 4 cards sit at 0.35 to 0.65. An odd count
	/// starts at 0.5 - ((n - 1) / 2) * 0.1, so 3 cards sit at 0.4, 0.5 and 0.6.
	/// </summary>
	void setpage (List<GameObject> playercard) {
		float xx = 0f;
		if (playercard.Count < 11) {
			if (playercard.Count % 2 == 0) {
				xx = 0.55f;
				xx = xx - ((playercard.Count / 2) * 0.1f);
			}else {
				xx = 0.5f;
				xx = xx - (((playercard.Count - 1) / 2) * 0.1f);
			}
			for (int i = 0; i < playercard.Count; i++) {
				temppos = Camera.main.ViewportToWorldPoint(new Vector3(xx + (i*0.1f), 0.12f, 0f));
				temppos.z = 0f;
				playercard[i].transform.position = temppos;
			}
		} else {
			// With more than 10 cards the first ten fill the lower row from 0.05 to 0.95. The rest
			// are centred on a row at y 0.34 using integer division: 13 cards put the last three
			// at 0.4, 0.5 and 0.6, and 12 cards put the last two at 0.45 and 0.55.
			xx = 0.05f;
			for (int i = 0; i < playercard.Count; i++) {
				if (playercard.Count % 2 == 0) {
					xx = 0.55f;
					xx = xx - (((playercard.Count - 10) / 2) * 0.1f);
				}else {
					xx = 0.5f;
					xx = xx - (((playercard.Count - 11) / 2) * 0.1f);
				}
				if (i < 10) {
					temppos = Camera.main.ViewportToWorldPoint(new Vector3(0.05f + (i*0.1f), 0.12f, 0f));
				}else {
					temppos = Camera.main.ViewportToWorldPoint(new Vector3(xx + ((i - 10)*0.1f), 0.34f, 0f));
				}
				temppos.z = 0f;
				playercard[i].transform.position = temppos;
			}
		}
	}
}
