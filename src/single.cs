/*
 * Runs a two-hand card game in one scene: player 1 taps and drags their own cards, and the
 * computer plays player 2's turns in changerobot and addcard. Cards are scene objects named by a
 * rank followed by a one-letter suit, such as "11s". They move between the draw pile
 * (notopencard), the discard pile (opencard, top last) and the two hands, and setpage lays a hand
 * out. Shared fields (card2enabled, card8enabled, card13enabled, deckcardenabled, chosensuit)
 * carry a card's effect into later plays and turns. A tapped card passes through normalprevious
 * and normalprevious1, which check and apply it, and then normalprevious2, which moves it to the
 * pile and tests for a win. Turns end by starting nextturnbtnaction, whose countdown hides the
 * hand and then passes play to changerobot or changeallthing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;
using UnityEngine.SceneManagement;

/// <summary>
/// A MonoBehaviour: Unity calls Start once and Update every frame, and the button handlers,
/// coroutines and rule methods below all share this instance's fields.
/// </summary>
public class single : MonoBehaviour
{
    /// <summary>
    /// Audio objects found by name in Start. They are static, so they are shared by every instance
    /// of the class and replaced each time Start runs; the button handlers play btnsound as their
    /// click.
    /// </summary>
    public static GameObject btnsound= null;
    public static GameObject winsound = null;
    public static GameObject shortsound = null;
    public static GameObject longsound = null;

    /// <summary>
    /// soundon and soundoff are the icons for the sound and music buttons; lcdontpressed and
    /// lcpressed are the two looks of the last-card button.
    /// </summary>
    public Sprite soundon;
    public Sprite soundoff;
    public Sprite lcdontpressed;
    public Sprite lcpressed;
    /// <summary>
    /// Panels switched with SetActive. counttext holds the countdown Text, and otherview covers the
    /// table while the countdown runs.
    /// </summary>
    public GameObject analysisview, mainview, statusview, helpview, counttext, otherview, patternview, alertview, settingview, mvalertview, resetalertview, pickupalertview, winalertview, winalertview1;
    /// <summary>
    /// temppos is shared scratch: it holds the held card's start position for tap detection and as
    /// the drag anchor, and setpage, playerstartcard and normalprevious2 overwrite it. temppos1 is
    /// the held card's position in viewport units.
    /// </summary>
    Vector3 temppos, temppos1;
    /// <summary>
    /// The object under the pointer when the button went down; null when nothing is held.
    /// </summary>
    GameObject tempobjs;
    /// <summary>
    /// Becomes true 0.5 s after a press (see checkmove); from then on, holding the button drags the
    /// card.
    /// </summary>
    bool moveornot;
    /// <summary>
    /// Last-card flags, shown as "LC" after each name. Player 1 toggles p1lc with the button;
    /// Update sets p2lc from player 2's hand size every frame.
    /// </summary>
    bool p1lc, p2lc;
    /// <summary>
    /// The four buttons of the suit picker, in the order s, h, d, c, as Start wires them.
    /// </summary>
    public Button[] patternviewbtn;
    /// <summary>
    /// Hands in layout order: setpage places a card by its index, so reordering a list moves its
    /// cards on screen.
    /// </summary>
    List<GameObject> player1card = new List<GameObject>();
    List<GameObject> player2card = new List<GameObject>();
    /// <summary>
    /// Player numbers as strings, in finishing order; an entry's index is the place that giveno
    /// turns into text.
    /// </summary>
    List<string> won = new List<string>();
    /// <summary>
    /// Draw pile. It is filled in Start from the objects tagged notopentag and refilled from the
    /// discard pile when it runs out.
    /// </summary>
    List<GameObject> notopencard = new List<GameObject>();
    /// <summary>
    /// Discard pile; its last entry is the top card that plays are matched against.
    /// </summary>
    List<GameObject> opencard = new List<GameObject>();
    /// <summary>
    /// Holds at most one name, such as "14h", because each Add follows a Clear.
    /// </summary>
    List<string> chosensuit = new List<string>();
    /// <summary>
    /// Scratch reference, mostly the top card of opencard or the card just drawn.
    /// </summary>
    GameObject clone;
    /// <summary>
    /// Turn arrows; Update shows the one at index playerturn minus 1 and hides the rest, and it
    /// reads five entries.
    /// </summary>
    public GameObject[] arrowimg;
    /// <summary>
    /// Filled once in Start with the objects tagged notopentag.
    /// </summary>
    GameObject[] tempobj;
    /// <summary>
    /// Status texts. The sv fields double as counters: their text is parsed with int.Parse,
    /// increased and written back, so Start sets each one to "0" first.
    /// </summary>
    public Text player1totalcard, player2totalcard, pickupalerttext, winalerttext, winalerttext1, svcounter, svblocks, svtotalcardplayed, svtime, svtotalforcepickups, svtotalcardspickedup, svhighestcardcombination;
    /// <summary>
    /// Buttons whose onClick listeners are added in Start.
    /// </summary>
    public Button winalertokbtn, winalertplayagainbtn, winalertmainmenubtn, pickupalertokbtn, resetalertyesbtn, resetalertnobtn, mvalertyesbtn, mvalertnobtn, lastcardbtn, nextturnbtn, mainbtn, mvbackbtn, mvstatusbtn, mvresetbtn, mvmainmenubtn, mvhelpbtn, mvsettingbtn, svbackbtn, hvbackbtn, alertyes, alertno, sebackbtn, sesoundbtn, semusicbtn;
    /// <summary>
    /// playerturn is "1" or "2". game is "play" while Update accepts taps and drags, and "pause"
    /// during a countdown.
    /// </summary>
    string playerturn, movementcard, game;
    /// <summary>
    /// Turn state: card8enabled counts pending 8 skips; deckcardenabled is 1 once the current
    /// player has played, which blocks drawing; card2enabled is the number of cards the next player
    /// must pick up; card13enabled is 1 after a 13 until the turn ends.
    /// </summary>
    int card8enabled = 0, deckcardenabled = 0, card2enabled = 0, card13enabled = 0;
    /// <summary>
    /// Number of the player who played the last 8, so a second 8 by the same player adds to
    /// card8enabled. Update clears it whenever card8enabled is 0.
    /// </summary>
    string card8have = "";
    /// <summary>
    /// Countdown value for nextturnbtnaction; each caller sets it to 1 before starting the
    /// coroutine.
    /// </summary>
    int counter;
    /// <summary>
    /// Pending action for pickupalertokbtnaction, written as player number followed by an action
    /// digit: 11 or 21 skip a turn, 12 or 22 pick up cards, 0 means none.
    /// </summary>
    int checkpower = 0;
    /// <summary>
    /// Set by addcard when the computer should try another card.
    /// </summary>
    bool playagain = false;
    /// <summary>
    /// Cards played in the current turn; nextturnbtnaction resets it and normalprevious2 raises the
    /// best-combination stat from it.
    /// </summary>
    int highestcard = 0;
    /// <summary>
    /// Content rectangle of the help scroll view; Start sizes it from helptxt's preferred height.
    /// </summary>
    public RectTransform contentrect;
    public Text helptxt;
    /// <summary>
    /// True after player 1 tried to go out on a 2, 8, 11, 13 or 14 and drew a card instead;
    /// patternviewbtnaction then ends the turn after the suit choice.
    /// </summary>
    bool lastcardisone;
    /// <summary>
    /// Play time in seconds, summed from Time.deltaTime, so it stops while Time.timeScale is 0.
    /// </summary>
    float timers;
    /// <summary>
    /// Stretches a sprite object to fill the camera's view: the visible world height is twice the
    /// orthographic size, and the width follows the screen's aspect ratio. For example, size 5 on a
    /// 1920 by 1080 screen gives 10 by about 17.78 world units, so a sprite 20 units wide gets an x
    /// scale of about 0.89.
    /// </summary>
    void Resize(GameObject background)
    {
        SpriteRenderer sr = background.GetComponent<SpriteRenderer>();
        if (sr == null) return; //if image has not been imported as sprite do nothing
        //set scale to be 1:1
        background.transform.localScale = new Vector3(1f, 1f, 1f);
        float width = sr.sprite.bounds.size.x;
        float hight = sr.sprite.bounds.size.y;

        //scale it so itfits screen
        float worldScreenHeight = Camera.main.orthographicSize * 2f;
        float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
        Vector3 tempScale = background.transform.localScale;
        tempScale.x = worldScreenWidth / width;
        background.transform.localScale = tempScale;
        Vector3 tempScale1 = background.transform.localScale;
        tempScale1.y = worldScreenHeight / hight;
        background.transform.localScale = tempScale1;
        // z becomes 0.01, slightly apart from the z 0 at which setpage and the other placements
        // keep the cards.
        Vector3 tempPos = background.transform.position;
        tempPos.z = 0.01f;
        background.transform.position = tempPos;
    }

    /// <summary>
    /// Handler for the next-turn button: plays the click, then ends the turn.
    /// </summary>
    void nextturnbtnaction2()
    {
        btnsound.GetComponent<AudioSource>().Play();
        nextturnbtnaction1();
    }
    /// <summary>
    /// Ends the current turn. If the player has played nothing (deckcardenabled 0), a penalty is
    /// paid first: one card when no pickup is pending, which also cancels a pending 8, or
    /// card2enabled cards when one is. The computer's turn also ends here, so a computer turn with
    /// no play is charged the same way.
    /// </summary>
    void nextturnbtnaction1()
    {
        if (deckcardenabled == 0)
        {
            if (card2enabled == 0)
            {
                if (playerturn == "1")
                {
                    playerstartcard(temppos, "player1tag");
                    setpage(player1card);
                }
                else if (playerturn == "2")
                {
                    playerstartcard(temppos, "player2tag");
                    setpage(player2card);
                }
                // Each penalty card is counted in the force-pickup stat.
                svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + 1).ToString();
                card8enabled = 0;
            }
            else
            {
                if (playerturn == "1")
                {
                    // Draws the whole pending pickup. For example, a 2 followed by an 11 of clubs
                    // or spades leaves card2enabled at 7, so seven cards are drawn and the stat
                    // rises by 7.
                    for (int a = 1; a <= card2enabled; a++)
                    {
                        playerstartcard(temppos, "player1tag");
                        setpage(player1card);
                    }
                    svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + card2enabled).ToString();
                    card2enabled = 0;
                }
                else if (playerturn == "2")
                {
                    for (int a=1;a <= card2enabled; a++)
                    {
                        playerstartcard(temppos, "player2tag");
                        setpage(player2card);
                    }
                    svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + card2enabled).ToString();
                    card2enabled = 0;
                }
            }
        }
        // With counter at 1, the countdown finishes on its first pass (see nextturnbtnaction).
        counter = 1;
        StartCoroutine(nextturnbtnaction());
    }
    /// <summary>
    /// Countdown between turns. It turns the current hand face down, shows counttext and covers the
    /// table, then decrements counter: above 0 it pauses input, waits one second and calls itself
    /// again, and at 0 it resets the turn state and hands over. For example, starting at 3 it shows
    /// 2 with the short sound, then 1 with the long sound, then switches; starting at 1, as every
    /// call in this class does, it switches at once.
    /// </summary>
    IEnumerator nextturnbtnaction()
    {
        counttext.SetActive(true);
        otherview.SetActive(true);
        counter = counter - 1;
        counttext.GetComponent<Text>().text = counter.ToString();
        if (playerturn == "1")
        {
            for (int a = 0; a < player1card.Count; a++)
            {
                player1card[a].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
            }
        }
        else if (playerturn == "2")
        {
            for (int a = 0; a < player2card.Count; a++)
            {
                player2card[a].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
            }
        }
        if (counter != 0 && counter != 1)
        {
            shortsound.GetComponent<AudioSource>().Play();
        }
        else if (counter == 1)
        {
            longsound.GetComponent<AudioSource>().Play();
        }
        if (counter == 0)
        {
            // Yielding here puts the handover on a later frame, so code after the StartCoroutine
            // call runs first; in Start, the draw pile is placed before play begins.
            yield return new WaitForSeconds(0);
            setpage(player1card);
            setpage(player2card);
            // Per-turn state is cleared for the next player: highestcard restarts the combination
            // count, deckcardenabled 0 allows drawing again, card13enabled 0 drops a pending 13.
            highestcard = 0;
            deckcardenabled = 0;
            card13enabled = 0;
            counttext.SetActive(false);
            otherview.SetActive(false);
            // With the draw pile empty, the cards under the top are turned face down, moved to the
            // pile spot at viewport (0.9, 0.63) and added back to notopencard.
            if (notopencard.Count == 0)
            {
                for (int a = 0; a < opencard.Count - 1; a++)
                {
                    opencard[a].tag = "notopentag";
                    opencard[a].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
                    temppos = Camera.main.ViewportToWorldPoint(new Vector2(0.9f, 0.63f));
                    temppos.z = 0f;
                    opencard[a].transform.position = temppos;
                    opencard[a].SetActive(true);
                    notopencard.Add(opencard[a]);
                }
                for (int a = 0; a < opencard.Count - 1; a++)
                {
                    opencard.Remove(opencard[a]);
                }
            }
            // The side that just played decides the handover: after player 1 the computer plays
            // player 2 in changerobot, and after player 2 control returns to player 1.
            if (playerturn == "1")
            {
                StartCoroutine(changerobot());
            }
            else if (playerturn == "2")
            {
                changeallthing(player2card, player1card, "1");
            }
        }
        else
        {
            // While counting, game is "pause", which makes Update ignore taps and drags.
            if (game == "play")
            {
                game = "pause";
            }
            yield return new WaitForSeconds(1);
            StartCoroutine(nextturnbtnaction());
        }
    }
    /// <summary>
    /// Plays one computer turn for player 2. It turns player 1's cards face down and moves them
    /// off-screen (viewport y -1), shows analysisview for two seconds, then answers a pending 8 or
    /// pickup, or calls addcard when neither is pending. It always finishes through
    /// nextturnbtnaction1, which charges a penalty card when deckcardenabled is still 0.
    /// </summary>
    IEnumerator changerobot()
    {
        temppos = Camera.main.ViewportToWorldPoint(new Vector2(0.9f, -1.0f));
        temppos.z = 0;
        for (int a = 0; a < player1card.Count; a++)
        {
            player1card[a].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
            player1card[a].transform.position = temppos;
        }
        clone = opencard[opencard.Count - 1];
        analysisview.SetActive(true);
        playerturn = "2";
        game = "play";
        yield return new WaitForSeconds(2);
        // An 8 that player 2 played last does not make player 2 skip.
        if (card8have == "2")
        {
            card8enabled = 0;
        }
        // A pending 8 is answered with the first 8 found in the hand, which passes the skip on.
        // svcounter counts it only when it is the turn's first card.
        if (card8enabled != 0)
        {
            bool played8 = false;
            for (int a = 0; a < player2card.Count; a++)
            {
                if (player2card[a].name.Substring(0, player2card[a].name.Length - 1) == "8")
                {
                    player2card[a].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + player2card[a].name);
                    if (card8have == playerturn)
                    {
                        card8enabled = card8enabled + 1;
                    }
                    else
                    {
                        card8enabled = 1;
                    }
                    if (deckcardenabled == 0)
                    {
                        svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
                    }
                    card8have = playerturn;
                    normalprevious2(player2card[a], player2card, clone.name);
                    deckcardenabled = 1;
                    played8 = true;
                    break;
                }
            }
            // Without an 8 the turn is skipped: card8enabled clears, and deckcardenabled 1 keeps
            // nextturnbtnaction1 from charging a card.
            if (!played8)
            {
                card8enabled = 0;
                deckcardenabled = 1;
            }
        }
        else if (card2enabled != 0)
        {
            // Stacks every 2 and every 11 of clubs or spades in the hand onto the pickup.
            // normalprevious2 removes the played card from player2card, so a-- makes the same
            // index, now holding the next card, be checked again. For example, a pending 2 with 2h
            // and 11s in hand grows to 2 + 2 + 5 = 9.
            for (int a = 0; a < player2card.Count; a++)
            {
                if (player2card[a].name.Substring(0, player2card[a].name.Length - 1) == "2")
                {
                    if (deckcardenabled == 0)
                    {
                        svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
                    }
                    player2card[a].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + player2card[a].name);
                    card2enabled = card2enabled + 2;
                    normalprevious2(player2card[a], player2card, clone.name);
                    deckcardenabled = 1;
                    a--;
                }
                else if (player2card[a].name == "11s" || player2card[a].name == "11c")
                {
                    if (deckcardenabled == 0)
                    {
                        svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
                    }
                    player2card[a].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + player2card[a].name);
                    card2enabled = card2enabled + 5;
                    normalprevious2(player2card[a], player2card, clone.name);
                    deckcardenabled = 1;
                    a--;
                }
            }
            // Nothing was stacked, so the computer tries to block with an 11 of hearts or
            // diamonds, which clears the pickup; failing that, it draws card2enabled cards face
            // down.
            if (deckcardenabled == 0)
            {
                bool blocked = false;
                for (int a = 0; a < player2card.Count; a++)
                {
                    if (player2card[a].name == "11h" || player2card[a].name == "11d")
                    {
                        svblocks.text = (int.Parse(svblocks.text) + 1).ToString();
                        player2card[a].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + player2card[a].name);
                        card2enabled = 0;
                        normalprevious2(player2card[a], player2card, clone.name);
                        deckcardenabled = 1;
                        blocked = true;
                        break;
                    }
                }
                if (!blocked)
                {
                    for (int a = 1; a <= card2enabled; a++)
                    {
                        // deckcardenabled 1 keeps nextturnbtnaction1 from charging another card
                        // after this pickup.
                        deckcardenabled = 1;
                        playerstartcard(temppos, "player2tag");
                        player2card[player2card.Count - 1].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
                        setpage(player2card);
                    }
                    svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + card2enabled).ToString();
                    card2enabled = 0;
                }
            }
        }
        else
        {
            // No 8 and no pickup is pending, so the computer plays normally.
            addcard();
        }
        analysisview.SetActive(false);
        counter = 1;
        // Ends the computer turn; if deckcardenabled is still 0, because addcard found no card or
        // played only a 13, this draws the penalty card.
        nextturnbtnaction1();


    }
    /// <summary>
    /// Plays for the computer. With nothing played yet this turn, the first card that shares a suit
    /// or rank with the top card goes out. After that, only follow-ups are played: stacking 2s or
    /// 11s onto a penalty, a 13, 2 or 14 of the same suit after a 14, or a card of the same suit
    /// within one rank. The method calls itself again while playagain is set, so it keeps playing
    /// until nothing fits. Playing an 8 stops the chain.
    /// </summary>
    void addcard()
    {
        // clone is read again on each recursive call, so every card is matched against the newest
        // top card.
        clone = opencard[opencard.Count - 1];
        // A suit picked for a 14 stands in for the real top card, as it does for the player's taps.
        string topname = chosensuit.Count == 0 ? clone.name : chosensuit[0];
        playagain = false;
        // First card of the turn, or the card after a 13: topname's rank or suit must match. For
        // example, top "9h" accepts "9s" or "3h", and the first such card in hand order is played.
        if (deckcardenabled == 0)
        {
            for (int x = 0; x < player2card.Count; x++)
            {
                if (topname.Substring(topname.Length - 1, 1) == player2card[x].name.Substring(player2card[x].name.Length - 1, 1) || topname.Substring(0, topname.Length - 1) == player2card[x].name.Substring(0, player2card[x].name.Length - 1))
                {
                    // The effect is stored before the card is moved: a 2 starts a pickup of 2, an
                    // 11 of clubs or spades one of 5, an 8 a skip, and any other card clears both.
                    if (player2card[x].name.Substring(0, player2card[x].name.Length - 1) == "2")
                    {
                        card2enabled = 2;
                        card8enabled = 0;
                    }
                    else if (player2card[x].name.Substring(0, player2card[x].name.Length - 1) == "8")
                    {
                        card8enabled = 1;
                        card2enabled = 0;
                    }
                    else if(player2card[x].name =="11c" || player2card[x].name =="11s")
                    {
                        card2enabled = 5;
                        card8enabled = 0;
                    }
                    else if (player2card[x].name =="11d" || player2card[x].name == "11h")
                    {
                        card2enabled = 0;
                        card8enabled = 0;
                    }
                    else
                    {
                        card2enabled = 0;
                        card8enabled = 0;
                    }
                    // A 13 leaves deckcardenabled at 0, so the next pass again plays any rank or
                    // suit match, covering the 13.
                    if (player2card[x].name.Substring(0, player2card[x].name.Length - 1) != "13")
                    {
                        deckcardenabled = 1;
                    }
                    // An 8 ends the chain because playagain stays false.
                    if (player2card[x].name.Substring(0, player2card[x].name.Length - 1) != "8")
                    {
                        playagain = true;
                    }
                    player2card[x].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + player2card[x].name);
                    normalprevious2(player2card[x], player2card, clone.name);
                    break;
                }
            }
        }
        else
        {
            // Follow-up cards, checked one by one in hand order.
            for (int x = 0; x < player2card.Count; x++)
            {
                // While a pickup is pending, only a 2 (adding 2) or an 11 of clubs or spades
                // (adding 5) can follow; any other card is passed over.
                if (card2enabled != 0)
                {
                    if (player2card[x].name.Substring(0, player2card[x].name.Length - 1) == "2")
                    {
                        player2card[x].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + player2card[x].name);
                        card2enabled = card2enabled + 2;
                        normalprevious2(player2card[x], player2card, clone.name);
                        playagain = true;
                        break;
                    }
                    else if (player2card[x].name == "11s" || player2card[x].name == "11c")
                    {
                        player2card[x].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + player2card[x].name);
                        card2enabled = card2enabled + 5;
                        normalprevious2(player2card[x], player2card, clone.name);
                        playagain = true;
                        break;
                    }
                }
                else if (int.Parse(topname.Substring(0, topname.Length - 1)) == 14 && topname.Substring(topname.Length - 1, 1) == player2card[x].name.Substring(player2card[x].name.Length - 1, 1))
                {
                    if (int.Parse(player2card[x].name.Substring(0, player2card[x].name.Length - 1)) == 13 || int.Parse(player2card[x].name.Substring(0, player2card[x].name.Length - 1)) == 2 || int.Parse(player2card[x].name.Substring(0, player2card[x].name.Length - 1)) == 14)
                    {
                        if (player2card[x].name.Substring(0, player2card[x].name.Length - 1) == "13")
                        {
                            // A 13 sends the next pass back to first-card matching.
                            deckcardenabled = 0;
                        }
                        if (player2card[x].name.Substring(0, player2card[x].name.Length - 1) == "2")
                        {
                            card2enabled = card2enabled + 2;
                            card8enabled = 0;
                        }
                        playagain = true;
                        player2card[x].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + player2card[x].name);
                        normalprevious2(player2card[x], player2card, clone.name);
                        break;
                    }
                }
                else if (int.Parse(player2card[x].name.Substring(0, player2card[x].name.Length - 1)) == int.Parse(topname.Substring(0, topname.Length - 1)) + 1 || int.Parse(player2card[x].name.Substring(0, player2card[x].name.Length - 1)) == int.Parse(topname.Substring(0, topname.Length - 1)) - 1 || int.Parse(player2card[x].name.Substring(0, player2card[x].name.Length - 1)) == int.Parse(topname.Substring(0, topname.Length - 1)))
                {
                    if (topname.Substring(topname.Length - 1, 1) == player2card[x].name.Substring(player2card[x].name.Length - 1, 1))
                    {
                        if (player2card[x].name.Substring(0, player2card[x].name.Length - 1) == "13")
                        {
                            deckcardenabled = 0;
                        }
                        else if (player2card[x].name.Substring(0, player2card[x].name.Length - 1) == "2")
                        {
                            card2enabled = 2;
                            card8enabled = 0;
                        }
                        else if (player2card[x].name.Substring(0, player2card[x].name.Length - 1) == "8")
                        {
                            card8enabled = 1;
                            card2enabled = 0;
                        }
                        else if(player2card[x].name =="11c" || player2card[x].name =="11s")
                        {
                            card2enabled = 5;
                            card8enabled = 0;
                        }
                        else
                        {
                            card2enabled = 0;
                            card8enabled = 0;
                        }
                        if (player2card[x].name.Substring(0, player2card[x].name.Length - 1) != "8")
                        {
                            playagain = true;
                        }
                        player2card[x].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + player2card[x].name);
                        normalprevious2(player2card[x], player2card, clone.name);
                        break;
                    }
                }
            }
        }
        // Each pass that sets playagain plays one card, so the recursion is never deeper than the
        // hand size.
        if (playagain)
        {
            addcard();
        }
    }
    /// <summary>
    /// Hands the turn to player pnos, whose cards are nextcard. A player already in won is passed
    /// over by starting another countdown with playerturn set to them, which moves play to the
    /// other side. Otherwise the other hand is turned face down off-screen, a pending 8 or pickup
    /// is announced in pickupalertview, and the hand is shown; checkpower records what the alert's
    /// OK button must do.
    /// </summary>
    void changeallthing(List<GameObject> currentcard, List<GameObject> nextcard, string pnos)
    {
        // won only receives "1" or "2" in this class, so Contains picks out a single player.
        foreach (string s in won)
        {
            if (s.Contains(pnos))
            {
                playerturn = pnos;
                counter = 1;
                StartCoroutine(nextturnbtnaction());
                return;
            }
        }
        temppos = Camera.main.ViewportToWorldPoint(new Vector3(0.9f, -1.0f, 0f));
        temppos.z = 0;
        // Lists are compared by reference, so only the hand that is not nextcard is hidden.
        if (nextcard != player1card)
        {
            for (int x = 0; x < player1card.Count; x++)
            {
                player1card[x].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
                player1card[x].transform.position = temppos;
            }
        }
        if (nextcard != player2card)
        {
            for (int x = 0; x < player2card.Count; x++)
            {
                player2card[x].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
                player2card[x].transform.position = temppos;
            }
        }
        // An 8 that pnos played itself does not make pnos skip.
        if (card8have == pnos)
        {
            card8enabled = 0;
        }
        if (card8enabled != 0)
        {
            bool has8 = false;
            for (int x = 0; x < nextcard.Count; x++)
            {
                if (nextcard[x].name.Substring(0, nextcard[x].name.Length - 1) == "8")
                {
                    has8 = true;
                }
            }
            // No 8 to answer with: checkpower is pnos followed by "1", so for pnos "1" the string
            // "11" parses to 11, the skip case in pickupalertokbtnaction.
            if (has8 == false)
            {
                pickupalerttext.text = "Turn will be skipped as you have no 8 cards";
                pickupalertview.SetActive(true);
                checkpower = int.Parse(pnos + 1.ToString());
            }
            else
            {
                for (int x = 0; x < nextcard.Count; x++)
                {
                    nextcard[x].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + nextcard[x].name);
                }
                // deckcardenabled 1 blocks drawing from the pile in Update and sends taps through
                // the follow-up check in normalprevious.
                deckcardenabled = 1;
                setpage(nextcard);
                pickupalerttext.text = "play an 8 card or skip turn";
                pickupalertview.SetActive(true);
            }
        }
        else if (card2enabled != 0)
        {
            // Any 2 or any 11 counts as a counter, since an 11 of hearts or diamonds blocks the
            // pickup and one of clubs or spades stacks on it.
            bool hascounter = false;
            for (int x = 0; x < nextcard.Count; x++)
            {
                if (nextcard[x].name.Substring(0, nextcard[x].name.Length - 1) == "2" || nextcard[x].name.Substring(0, nextcard[x].name.Length - 1) == "11")
                {
                    hascounter = true;
                }
            }
            if (hascounter == false)
            {
                pickupalerttext.text = PlayerPrefs.GetString("p" + pnos + "username") + " you will pick up as you have no counter cards";
                pickupalertview.SetActive(true);
                // checkpower pnos then "2", such as 12, makes the OK button draw card2enabled
                // cards for that player.
                checkpower = int.Parse(pnos + 2.ToString());
            }
            else
            {
                // checkpower is not set here, so OK only closes the alert; the player then taps a
                // counter, or presses next turn and picks up.
                pickupalerttext.text = "You need to pickup " + card2enabled + " cards";
                pickupalertview.SetActive(true);
                for (int x = 0; x < nextcard.Count; x++)
                {
                    nextcard[x].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + nextcard[x].name);
                }
                setpage(nextcard);
            }
        }
        else
        {
            for (int x = 0; x < nextcard.Count; x++)
            {
                nextcard[x].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + nextcard[x].name);
            }
            setpage(nextcard);
        }
        // playerturn and game are set after the alert is shown; game "play" lets Update take input
        // again.
        playerturn = pnos;
        game = "play";
    }
    /// <summary>
    /// Opens the in-game menu and freezes scaled time, which stops WaitForSeconds countdowns and
    /// the play timer until Time.timeScale returns to 1.
    /// </summary>
    void mainbtnaction()
    {
        btnsound.GetComponent<AudioSource>().Play();
        mainview.SetActive(true);
        Time.timeScale = 0;
    }
    void mvstatusbtnaction()
    {
        btnsound.GetComponent<AudioSource>().Play();
        statusview.SetActive(true);
        mainview.SetActive(false);
        // Elapsed time as two-digit minutes and seconds: 125.7 s gives "02 : 05".
        string minutes = Mathf.FloorToInt(timers / 60).ToString("00");
        string seconds = Mathf.FloorToInt(timers % 60).ToString("00");
        svtime.text = minutes + " : " + seconds;
        // This stat is the number of cards now held in both hands, not a running total.
        svtotalcardspickedup.text = (player1card.Count + player2card.Count).ToString();
    }
    void mvresetbtnaction()
    {
        btnsound.GetComponent<AudioSource>().Play();
        resetalertview.SetActive(true);
    }
    void resetalertnobtnaction()
    {
        btnsound.GetComponent<AudioSource>().Play();
        resetalertview.SetActive(false);
    }
    /// <summary>
    /// Time.timeScale is global and outlives a scene load, so it is set back to 1 before reloading;
    /// otherwise the new game would start frozen.
    /// </summary>
    void resetalertyesbtnaction()
    {
        btnsound.GetComponent<AudioSource>().Play();
        resetalertview.SetActive(false);
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    void mvmainmenubtnaction()
    {
        btnsound.GetComponent<AudioSource>().Play();
        mvalertview.SetActive(true);
    }
    void mvhelpbtnaction()
    {
        btnsound.GetComponent<AudioSource>().Play();
        helpview.SetActive(true);
    }
    void mvbackbtnaction()
    {
        btnsound.GetComponent<AudioSource>().Play();
        mainview.SetActive(false);
        Time.timeScale = 1;
    }
    void svbackbtnaction()
    {
        btnsound.GetComponent<AudioSource>().Play();
        statusview.SetActive(false);
        mainview.SetActive(true);
    }
    void hvbackbtnaction()
    {
        btnsound.GetComponent<AudioSource>().Play();
        helpview.SetActive(false);
    }
    /// <summary>
    /// Applies the suit chosen after a 14. The top card's sprite is swapped for the chosen suit,
    /// and chosensuit keeps it for matching the next card.
    /// </summary>
    void patternviewbtnaction(string suitcard)
    {
        btnsound.GetComponent<AudioSource>().Play();
        opencard[opencard.Count - 1].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + suitcard);
        chosensuit.Clear();
        chosensuit.Add(suitcard);
        patternview.SetActive(false);
        // lastcardisone means player 1 tried to go out on this 14 and has drawn a card, so the
        // turn ends after the suit choice.
        if (lastcardisone)
        {
            counter = 1;
            StartCoroutine(nextturnbtnaction());
        }
        else if (opencard[opencard.Count - 1].name.Substring(opencard[opencard.Count - 1].name.Length - 1, 1) != chosensuit[0].Substring(chosensuit[0].Length - 1, 1))
        {
            counter = 1;
            StartCoroutine(nextturnbtnaction());
        }
        else if (playerturn == "1")
        {
            for (int x = 0; x < player1card.Count; x++)
            {
                player1card[x].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + player1card[x].name);
            }
        }
        else if (playerturn == "2")
        {
            for (int x = 0; x < player2card.Count; x++)
            {
                player2card[x].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + player2card[x].name);
            }
        }
    }
    /// <summary>
    /// Handles the quit confirmation opened by Escape: "no" closes it, and any other answer
    /// restores time and loads the menuscreen scene.
    /// </summary>
    void alertbtnaction(string answer)
    {
        btnsound.GetComponent<AudioSource>().Play();
        if (answer == "no")
        {
            alertview.SetActive(false);
        }
        else
        {
            Time.timeScale = 1;
            SceneManager.LoadScene("menuscreen");
            alertview.SetActive(false);
        }
    }
    /// <summary>
    /// Toggles sound effects. PlayerPrefs "sound" is 0 for on and 1 for muted; the new value is
    /// saved, and the four effect sources are muted or unmuted together after the click has
    /// started.
    /// </summary>
    void soundbtnaction()
    {
        btnsound.GetComponent<AudioSource>().Play();
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            sesoundbtn.GetComponent<Image>().sprite = soundoff;
            PlayerPrefs.SetInt("sound", 1);
            btnsound.GetComponent<AudioSource>().mute = true;
            winsound.GetComponent<AudioSource>().mute = true;
            shortsound.GetComponent<AudioSource>().mute = true;
            longsound.GetComponent<AudioSource>().mute = true;
        }
        else
        {
            sesoundbtn.GetComponent<Image>().sprite = soundon;
            PlayerPrefs.SetInt("sound", 0);
            btnsound.GetComponent<AudioSource>().mute = false;
            winsound.GetComponent<AudioSource>().mute = false;
            shortsound.GetComponent<AudioSource>().mute = false;
            longsound.GetComponent<AudioSource>().mute = false;
        }
    }
    /// <summary>
    /// The same toggle for music under the "music" key, applied to the background source held in
    /// menu.bgsound.
    /// </summary>
    void musicbtnaction()
    {
        btnsound.GetComponent<AudioSource>().Play();
        if (PlayerPrefs.GetInt("music") == 0)
        {
            semusicbtn.GetComponent<Image>().sprite = soundoff;
            PlayerPrefs.SetInt("music", 1);
            menu.bgsound.GetComponent<AudioSource>().mute = true;
        }
        else
        {
            semusicbtn.GetComponent<Image>().sprite = soundon;
            PlayerPrefs.SetInt("music", 0);
            menu.bgsound.GetComponent<AudioSource>().mute = false;
        }
    }
    void mvsettingbtnaction()
    {
        btnsound.GetComponent<AudioSource>().Play();
        settingview.SetActive(true);
        mainview.SetActive(false);
    }
    void sebackbtnaction()
    {
        btnsound.GetComponent<AudioSource>().Play();
        settingview.SetActive(false);
        mainview.SetActive(true);
    }
    /// <summary>
    /// Toggles the current player's last-card flag. Update recomputes p2lc from player 2's hand
    /// size every frame, so only p1lc keeps a toggled value.
    /// </summary>
    void lastcardbtnaction()
    {
        btnsound.GetComponent<AudioSource>().Play();
        if (playerturn == "1")
        {
            if (p1lc)
            {
                p1lc = false;
            }
            else
            {
                p1lc = true;
            }
        }
        else if (playerturn == "2")
        {
            if (p2lc)
            {
                p2lc = false;
            }
            else
            {
                p2lc = true;
            }
        }
    }
    void mvalertyesbtnaction()
    {
        btnsound.GetComponent<AudioSource>().Play();
        mvalertview.SetActive(false);
        Time.timeScale = 1;
        SceneManager.LoadScene("menuscreen");
    }
    void mvalertnobtnaction()
    {
        btnsound.GetComponent<AudioSource>().Play();
        mvalertview.SetActive(false);
    }
    /// <summary>
    /// Carries out the action changeallthing stored in checkpower, then closes the alert. Each case
    /// resets checkpower to 0, turns the hand face down and starts the countdown: 11 and 21 skip
    /// the turn and use up one pending 8, while 12 and 22 draw card2enabled cards face down and
    /// clear the pickup. With 0 the alert just closes.
    /// </summary>
    void pickupalertokbtnaction()
    {
        btnsound.GetComponent<AudioSource>().Play();
        if (checkpower == 11)
        {
            checkpower = 0;
            for (int x = 0; x < player1card.Count; x++)
            {
                player1card[x].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
            }
            // For example, card8enabled 1 becomes 0, so the skip is spent.
            card8enabled = card8enabled - 1;
            counter = 1;
            StartCoroutine(nextturnbtnaction());
        }
        else if (checkpower == 12)
        {
            checkpower = 0;
            for (int x = 0; x < player1card.Count; x++)
            {
                player1card[x].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
            }
            setpage(player1card);
            // The position passed in does not decide where the card ends up, because
            // playerstartcard's own setpage call places it.
            for (int a = 1; a <= card2enabled; a++)
            {
                playerstartcard(temppos, "player1tag");
                player1card[player1card.Count - 1].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
                setpage(player1card);
            }
            svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + card2enabled).ToString();
            card2enabled = 0;
            counter = 1;
            StartCoroutine(nextturnbtnaction());
        }
        else if (checkpower == 21)
        {
            checkpower = 0;
            for (int x = 0; x < player2card.Count; x++)
            {
                player2card[x].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
            }
            card8enabled = card8enabled - 1;
            counter = 1;
            StartCoroutine(nextturnbtnaction());
        }
        else if (checkpower == 22)
        {
            checkpower = 0;
            for (int x = 0; x < player2card.Count; x++)
            {
                player2card[x].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
            }
            for (int a = 1; a <= card2enabled; a++)
            {
                playerstartcard(temppos, "player2tag");
                player2card[player2card.Count - 1].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
                setpage(player2card);
            }
            svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + card2enabled).ToString();
            card2enabled = 0;
            counter = 1;
            StartCoroutine(nextturnbtnaction());
        }
        pickupalertview.SetActive(false);
    }
    /// <summary>
    /// Reloads the current scene for a fresh game.
    /// </summary>
    void winalertplayagainbtnaction()
    {
        btnsound.GetComponent<AudioSource>().Play();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    /// <summary>
    /// Shows the in-game menu over the final win alert and freezes time, as mainbtnaction does.
    /// </summary>
    void winalertmainmenubtnaction()
    {
        btnsound.GetComponent<AudioSource>().Play();
        mainview.SetActive(true);
        Time.timeScale = 0;
    }
    /// <summary>
    /// Closes the alert for a player who finished while the game goes on, and passes the turn.
    /// </summary>
    void winalertokbtnaction()
    {
        btnsound.GetComponent<AudioSource>().Play();
        winalertview1.SetActive(false);
        counter = 1;
        StartCoroutine(nextturnbtnaction());
    }
    /// <summary>
    /// Sets up the match: restores the time scale and sound settings, wires the buttons, deals
    /// seven cards to each hand from the objects tagged notopentag, turns one random card onto the
    /// pile and starts the first countdown. The static audio objects are looked up before the saved
    /// mute settings are applied to them.
    /// </summary>
    void Start()
    {
        timers = 0.0f;
        Time.timeScale = 1;
        // The help scroll content grows to the help text's preferred height plus 100 units of
        // padding.
        contentrect.sizeDelta = new Vector2(contentrect.sizeDelta.x, helptxt.preferredHeight + 100);
        lastcardisone = false;
        svhighestcardcombination.text = "0";
        svtotalforcepickups.text = "0";
        svtotalcardplayed.text = "0";
        svblocks.text = "0";
        svcounter.text = "0";
        btnsound = GameObject.Find("btnsound");
        winsound = GameObject.Find("winsound");
        shortsound = GameObject.Find("shortsound");
        longsound = GameObject.Find("longsound");
        // PlayerPrefs.GetInt returns 0 for a missing key, so on a first run sound and music start
        // on.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            sesoundbtn.GetComponent<Image>().sprite = soundon;
            btnsound.GetComponent<AudioSource>().mute = false;
            winsound.GetComponent<AudioSource>().mute = false;
            shortsound.GetComponent<AudioSource>().mute = false;
            longsound.GetComponent<AudioSource>().mute = false;
        }
        else
        {
            sesoundbtn.GetComponent<Image>().sprite = soundoff;
            btnsound.GetComponent<AudioSource>().mute = true;
            winsound.GetComponent<AudioSource>().mute = true;
            shortsound.GetComponent<AudioSource>().mute = true;
            longsound.GetComponent<AudioSource>().mute = true;
        }
        if (PlayerPrefs.GetInt("music") == 0)
        {
            semusicbtn.GetComponent<Image>().sprite = soundon;
            menu.bgsound.GetComponent<AudioSource>().mute = false;
        }
        else
        {
            semusicbtn.GetComponent<Image>().sprite = soundoff;
            menu.bgsound.GetComponent<AudioSource>().mute = true;
        }
        game = "play";
        Resize(GameObject.Find("bg"));
        nextturnbtn.onClick.AddListener(() => { nextturnbtnaction2(); });
        mainbtn.onClick.AddListener(() => { mainbtnaction(); });
        mvbackbtn.onClick.AddListener(() => { mainbtnaction(); });
        mvstatusbtn.onClick.AddListener(() => { mvstatusbtnaction(); });
        mvresetbtn.onClick.AddListener(() => { mvresetbtnaction(); });
        mvmainmenubtn.onClick.AddListener(() => { mvmainmenubtnaction(); });
        mvhelpbtn.onClick.AddListener(() => { mvhelpbtnaction(); });
        mvbackbtn.onClick.AddListener(() => { mvbackbtnaction(); });
        svbackbtn.onClick.AddListener(() => { svbackbtnaction(); });
        hvbackbtn.onClick.AddListener(() => { hvbackbtnaction(); });
        // Each suit button passes the name of the 14 in its suit, which patternviewbtnaction shows
        // on the pile and stores in chosensuit.
        patternviewbtn[0].onClick.AddListener(() => { patternviewbtnaction("14s"); });
        patternviewbtn[1].onClick.AddListener(() => { patternviewbtnaction("14h"); });
        patternviewbtn[2].onClick.AddListener(() => { patternviewbtnaction("14d"); });
        patternviewbtn[3].onClick.AddListener(() => { patternviewbtnaction("14c"); });
        alertno.onClick.AddListener(() => { alertbtnaction("no"); });
        alertyes.onClick.AddListener(() => { alertbtnaction("yes"); });
        mvsettingbtn.onClick.AddListener(() => { mvsettingbtnaction(); });
        sebackbtn.onClick.AddListener(() => { sebackbtnaction(); });
        sesoundbtn.onClick.AddListener(() => { soundbtnaction(); });
        semusicbtn.onClick.AddListener(() => { musicbtnaction(); });
        lastcardbtn.onClick.AddListener(() => { lastcardbtnaction(); });
        mvalertnobtn.onClick.AddListener(() => { mvalertnobtnaction(); });
        mvalertyesbtn.onClick.AddListener(() => { mvalertyesbtnaction(); });
        resetalertyesbtn.onClick.AddListener(() => { resetalertyesbtnaction(); });
        resetalertnobtn.onClick.AddListener(() => { resetalertnobtnaction(); });
        pickupalertokbtn.onClick.AddListener(() => { pickupalertokbtnaction(); });
        winalertplayagainbtn.onClick.AddListener(() => { winalertplayagainbtnaction(); });
        winalertmainmenubtn.onClick.AddListener(() => { winalertmainmenubtnaction(); });
        winalertokbtn.onClick.AddListener(() => { winalertokbtnaction(); });
        // The draw pile is built from the scene objects that carry the notopentag tag at this
        // point.
        tempobj = GameObject.FindGameObjectsWithTag("notopentag");
        for (int x = 0; x < tempobj.Length; x++)
        {
            notopencard.Add(tempobj[x]);
        }
        player1totalcard.gameObject.SetActive(true);
        player2totalcard.gameObject.SetActive(true);
        // Seven rounds, one card to each hand per round; all start at the same spot, since
        // playerstartcard lays each hand out again.
        for (int x = 0; x < 7; x++)
        {
            temppos = Camera.main.ViewportToWorldPoint(new Vector3(0.26f, 0.1f, 0f));
            temppos.z = 0;
            playerstartcard(temppos, "player1tag");
            playerstartcard(temppos, "player2tag");
        }
        setpage(player1card);
        setpage(player2card);
        temppos = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.63f, 0f));
        temppos.z = 0;
        // The first pile card is picked at random from what is left and shown face up at viewport
        // (0.5, 0.63), where normalprevious2 also puts played cards.
        clone = notopencard[Random.Range(0, notopencard.Count)];
        clone.tag = "opentag";
        clone.transform.position = temppos;
        opencard.Add(clone);
        notopencard.Remove(clone);
        opencard[0].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + opencard[0].name);
        // playerno also sets who starts: the countdown hands play to the other side, so "2" lets
        // player 1 start and "1" lets the computer start. normalprevious2 compares won.Count with
        // playerno minus 1 as well.
        playerturn = PlayerPrefs.GetInt("playerno").ToString();
        counter = 1;
        // The coroutine runs now only up to its first yield, so the draw-pile loop below runs
        // before the handover.
        StartCoroutine(nextturnbtnaction());
        // The cards left in the draw pile are stacked at viewport (0.9, 0.63).
        for (int x = 0; x < notopencard.Count; x++)
        {
            temppos = Camera.main.ViewportToWorldPoint(new Vector3(0.9f, 0.63f, 0f));
            temppos.z = 0;
            notopencard[x].transform.position = temppos;
        }
    }

    /// <summary>
    /// Deals one random card from the draw pile to the hand named by playertag, retags it, shows
    /// its face and lays that hand out again. If the pile is empty and the discard pile holds more
    /// than one card, the cards under the top return to the pile first; with only the top card
    /// left, no card is dealt. The parameter temppos1 hides the field of the same name, which this
    /// method leaves alone.
    /// </summary>
    void playerstartcard(Vector3 temppos1, string playertag)
    {
        if (notopencard.Count == 0)
        {
            if (opencard.Count > 1)
            {
                for (int a = 0; a < opencard.Count - 1; a++)
                {
                    opencard[a].tag = "notopentag";
                    opencard[a].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
                    temppos = Camera.main.ViewportToWorldPoint(new Vector2(0.9f, 0.63f));
                    temppos.z = 0f;
                    opencard[a].transform.position = temppos;
                    opencard[a].SetActive(true);
                    notopencard.Add(opencard[a]);
                }
                for (int a = 0; a < opencard.Count - 1; a++)
                {
                    opencard.Remove(opencard[a]);
                }

                clone = notopencard[Random.Range(0, notopencard.Count)];
                clone.tag = playertag;
                clone.transform.position = temppos1;
                if (playertag == "player1tag")
                {
                    player1card.Add(clone);
                }
                else if (playertag == "player2tag")
                {
                    player2card.Add(clone);
                }
                notopencard.Remove(clone);
                clone.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + clone.name);
            }
        }
        else
        {
            // Random.Range with int bounds excludes the upper one, so any index of notopencard can
            // be picked.
            clone = notopencard[Random.Range(0, notopencard.Count)];
            clone.tag = playertag;
            clone.transform.position = temppos1;
            if (playertag == "player1tag")
            {
                player1card.Add(clone);
            }
            else if (playertag == "player2tag")
            {
                player2card.Add(clone);
            }
            notopencard.Remove(clone);
            clone.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + clone.name);
        }
        if (playertag == "player1tag")
        {
            setpage(player1card);
        }
        else if (playertag == "player2tag")
        {
            setpage(player2card);
        }
    }
    /// <summary>
    /// Exchanges two cards' places in the list and lays the hand out again. Both cards must be in
    /// playercard, or IndexOf returns -1.
    /// </summary>
    void swap(GameObject firstobj, GameObject lastobj, List<GameObject> playercard)
    {
        int index = playercard.IndexOf(firstobj);
        int index1 = playercard.IndexOf(lastobj);
        playercard[index] = lastobj;
        playercard[index1] = firstobj;
        setpage(playercard);
    }
    /// <summary>
    /// Turns the press into a drag after half a second; a release before then counts as a tap in
    /// Update.
    /// </summary>
    IEnumerator checkmove()
    {
        yield return new WaitForSeconds(0.5f);
        moveornot = true;
    }
    /// <summary>
    /// Drags a held card within its own hand and reorders the hand as the card passes its
    /// neighbours. Hands over 7 cards can also move up and down, and those over 10 between the two
    /// rows. The row follows the pointer's viewport y, but only while it is between 0.09 and 0.31.
    /// Dragging above 0.2 moves the card into the second row, from index 10 on, and dragging below
    /// moves it into the first row.
    /// </summary>
    void cardmovement(List<GameObject> playercard)
    {
        // Only hands of more than 7 cards may move vertically. temppos1 follows the pointer only
        // while its viewport y lies between 0.09 and 0.31, so leaving that band keeps the last row
        // choice.
        if (playercard.Count > 7)
        {
            if (Camera.main.ScreenToViewportPoint(Input.mousePosition).y > 0.09f)
            {
                if (Camera.main.ScreenToViewportPoint(Input.mousePosition).y < 0.31f)
                {
                    temppos1 = Camera.main.ScreenToViewportPoint(Input.mousePosition);
                }
            }
            // The held card is drawn at z -1, so its position can no longer equal temppos, and the
            // release in Update is not taken as a tap.
            tempobjs.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ViewportToWorldPoint(temppos1).y, -1f);
        }
        else
        {
            tempobjs.transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, tempobjs.transform.position.y, -1f);
        }
        // Moving up into the second row: the card is swapped forward one index at a time until it
        // sits at index 10, the first slot of that row. For example, index 7 in a 12-card hand
        // swaps with 8, 9 and then 10. temppos becomes the position of the next card, or of the
        // card itself when it is last, as the anchor for the horizontal check.
        if (playercard.Count > 10 && playercard.IndexOf(tempobjs) < 10 && temppos1.y > 0.2f)
        {
            for (int x = playercard.IndexOf(tempobjs) + 1; x < 10; x++)
            {
                swap(tempobjs, playercard[x], playercard);
                temppos = playercard[x + 1].transform.position;
            }
            swap(tempobjs, playercard[10], playercard);
            temppos = playercard[Mathf.Min(11, playercard.Count - 1)].transform.position;
        }
        // Moving down: the card is swapped back to index 9, the last slot of the first row, and
        // temppos becomes the position of index 8.
        if (playercard.IndexOf(tempobjs) > 9 && temppos1.y < 0.2f)
        {
            for (int x = playercard.IndexOf(tempobjs) - 1; x > 9; x--)
            {
                swap(tempobjs, playercard[x], playercard);
                temppos = playercard[x - 1].transform.position;
            }
            swap(tempobjs, playercard[9], playercard);
            temppos = playercard[8].transform.position;
        }
        // Horizontal reordering: once the card is more than 1 world unit past temppos, it swaps
        // with its neighbour on that side and temppos moves to its new slot. Swaps stay inside the
        // card's row: indexes 0 to Count-1 for one row, 0 to 9 for the first of two rows, 10 to
        // Count-1 for the second.
        if (playercard.Count < 11)
        {
            if (tempobjs.transform.position.x < temppos.x - 1.0f && playercard.IndexOf(tempobjs) != 0)
            {
                swap(tempobjs, playercard[playercard.IndexOf(tempobjs) - 1], playercard);
                temppos = playercard[playercard.IndexOf(tempobjs)].transform.position;
            }
            if (tempobjs.transform.position.x > temppos.x + 1.0f && playercard.IndexOf(tempobjs) != playercard.Count - 1)
            {
                swap(tempobjs, playercard[playercard.IndexOf(tempobjs) + 1], playercard);
                temppos = playercard[playercard.IndexOf(tempobjs)].transform.position;
            }
        }
        else if (playercard.IndexOf(tempobjs) < 10)
        {
            if (tempobjs.transform.position.x < temppos.x - 1.0f && playercard.IndexOf(tempobjs) != 0)
            {
                swap(tempobjs, playercard[playercard.IndexOf(tempobjs) - 1], playercard);
                temppos = playercard[playercard.IndexOf(tempobjs)].transform.position;
            }
            if (tempobjs.transform.position.x > temppos.x + 1.0f && playercard.IndexOf(tempobjs) != 9)
            {
                swap(tempobjs, playercard[playercard.IndexOf(tempobjs) + 1], playercard);
                temppos = playercard[playercard.IndexOf(tempobjs)].transform.position;
            }
        }
        else
        {
            if (tempobjs.transform.position.x < temppos.x - 1.0f && playercard.IndexOf(tempobjs) != 10)
            {
                swap(tempobjs, playercard[playercard.IndexOf(tempobjs) - 1], playercard);
                temppos = playercard[playercard.IndexOf(tempobjs)].transform.position;
            }
            if (tempobjs.transform.position.x > temppos.x + 1.0f && playercard.IndexOf(tempobjs) != playercard.Count - 1)
            {
                swap(tempobjs, playercard[playercard.IndexOf(tempobjs) + 1], playercard);
                temppos = playercard[playercard.IndexOf(tempobjs)].transform.position;
            }
        }
    }
    /// <summary>
    /// Turns a zero-based place index, given as text, into an ordinal: "0" gives "1st", and
    /// anything other than "0" to "3" comes back unchanged.
    /// </summary>
    string giveno(string place)
    {
        if (place == "0")
        {
            place = "1st";
        }
        else if (place == "1")
        {
            place = "2nd";
        }
        else if (place == "2")
        {
            place = "3rd";
        }
        else if (place == "3")
        {
            place = "4th";
        }
        return place;
    }
    /// <summary>
    /// Runs every frame: it advances the timer, refreshes the turn arrows, name labels and
    /// last-card marks, and reads pointer input while game is "play" and the pointer is not over
    /// UI. A press picks a card, a hold of 0.5 s starts a drag, and a release with the card unmoved
    /// is a tap: on the draw pile it draws, on a card in a hand it tries to play it.
    /// </summary>
    void Update()
    {
        timers += Time.deltaTime;
        if (card8enabled == 0)
        {
            card8have = "";
        }
        // For example, playerturn "2" lights arrowimg[1].
        for (int x = 0; x < 5; x++)
        {
            if ((x + 1).ToString() == playerturn)
            {
                arrowimg[x].SetActive(true);
            }
            else
            {
                arrowimg[x].SetActive(false);
            }
        }
        // Escape opens the quit confirmation that alertbtnaction answers.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            alertview.SetActive(true);
        }
        player1totalcard.text = PlayerPrefs.GetString("p1username") + ": " + player1card.Count.ToString();
        player2totalcard.text = PlayerPrefs.GetString("p2username") + ": " + player2card.Count.ToString();

        bool playerwon = false;
        foreach (string so in won)
        {
            if (so.Contains("1"))
            {
                playerwon = true;
            }
        }
        // A player in won shows a place instead of a card count; with won holding "2" then "1",
        // player 1 shows "(2nd)".
        if (playerwon == true)
        {
            player1totalcard.text = PlayerPrefs.GetString("p1username") + ": (" + giveno(won.IndexOf("1").ToString()) + ")";
        }
        else
        {
            player1totalcard.text = PlayerPrefs.GetString("p1username") + ": " + player1card.Count.ToString();
        }
        playerwon = false;
        foreach (string so in won)
        {
            if (so.Contains("2"))
            {
                playerwon = true;
            }
        }
        if (playerwon == true)
        {
            player2totalcard.text = PlayerPrefs.GetString("p2username") + ": (" + giveno(won.IndexOf("2").ToString()) + ")";
        }
        else
        {
            player2totalcard.text = PlayerPrefs.GetString("p2username") + ": " + player2card.Count.ToString();
        }
        // The computer's last-card mark follows its hand: it is on whenever player 2 holds fewer
        // than two cards.
        if (player2card.Count < 2)
        {
            p2lc = true;
        }
        else
        {
            p2lc = false;
        }
        if (playerturn == "1")
        {
            if (p1lc)
            {
                lastcardbtn.GetComponent<Image>().sprite = lcpressed;
            }
            else
            {
                lastcardbtn.GetComponent<Image>().sprite = lcdontpressed;
            }
        }
        else if (playerturn == "2")
        {
            if (p2lc)
            {
                lastcardbtn.GetComponent<Image>().sprite = lcpressed;
            }
            else
            {
                lastcardbtn.GetComponent<Image>().sprite = lcdontpressed;
            }
        }
        if (p1lc)
        {
            player1totalcard.text = player1totalcard.text + "  LC";
        }
        if (p2lc)
        {
            player2totalcard.text = player2totalcard.text + "  LC";
        }
        var eventData = EventSystem.current;
        // EventSystem.current must exist in the scene; presses over UI elements such as buttons
        // are left to the UI.
        if (game == "play" && eventData.IsPointerOverGameObject() == false)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // A zero-length 2D ray at the pointer's world point returns the collider under it.
                RaycastHit2D hit2 = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (hit2.collider != null)
                {
                    tempobjs = hit2.collider.gameObject;
                    // The card's starting world and viewport positions are kept for tap detection
                    // and as the drag anchor.
                    temppos = tempobjs.transform.position;
                    temppos1 = Camera.main.WorldToViewportPoint(tempobjs.transform.position);
                    moveornot = false;
                    StartCoroutine(checkmove());
                }
            }
            // Only cards in a hand can be dragged; the draw pile and the top card stay put.
            if (Input.GetMouseButton(0) && moveornot)
            {
                if (tempobjs != null && tempobjs.tag == "player1tag")
                {
                    cardmovement(player1card);
                }
                if (tempobjs != null && tempobjs.tag == "player2tag")
                {
                    cardmovement(player2card);
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                if (tempobjs != null)
                {
                    // Equal positions mean no drag moved the card (a drag puts it at z -1), so the
                    // release is a tap.
                    if (tempobjs.transform.position == temppos)
                    {
                        RaycastHit2D hit1 = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                        if (hit1.collider != null)
                        {
                            // Drawing is allowed only before the player has played this turn, and
                            // it ends the turn at once.
                            if (hit1.collider.tag == "notopentag" && deckcardenabled == 0)
                            {
                                btnsound.GetComponent<AudioSource>().Play();
                                if (playerturn == "1")
                                {
                                    playerstartcard(temppos, "player1tag");
                                    setpage(player1card);
                                    counter = 1;
                                    StartCoroutine(nextturnbtnaction());
                                }
                                else if (playerturn == "2")
                                {
                                    playerstartcard(temppos, "player2tag");
                                    setpage(player2card);
                                    counter = 1;
                                    StartCoroutine(nextturnbtnaction());
                                }

                            }
                            else if (hit1.collider.tag == "player1tag")
                            {
                                // Player 1's tap. A pending 8 accepts only an 8 as the turn's
                                // first card. A pending pickup accepts a 2 or an 11 of clubs or
                                // spades to stack, an 11 of hearts or diamonds to block, or, once
                                // the player has played, a follow-up through normalprevious.
                                // Otherwise normalprevious checks the card against the top card or
                                // the chosen suit.
                                clone = opencard[opencard.Count - 1];
                                if (card8enabled != 0 && deckcardenabled == 0)
                                {
                                    if (hit1.collider.gameObject .name.Substring(0, clone.name.Length - 1) == "8")
                                    {
                                        if (card8have == playerturn)
                                        {
                                            card8enabled = card8enabled + 1;
                                        }
                                        else
                                        {
                                            card8enabled = 1;
                                        }
                                        // svcounter counts a counter card only when it opens the
                                        // turn.
                                        if (deckcardenabled == 0)
                                        {
                                            svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
                                        }
                                        card8have = playerturn;
                                        btnsound.GetComponent<AudioSource>().Play();
                                        normalprevious2(hit1.collider.gameObject, player1card, clone.name);
                                        deckcardenabled = 1;
                                    }
                                }
                                else if (card2enabled != 0)
                                {
                                    if (hit1.collider.gameObject.name.Substring(0, hit1.collider.gameObject.name.Length - 1) == "2")
                                    {
                                        if (deckcardenabled == 0)
                                        {
                                            svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
                                        }
                                        card2enabled = card2enabled + 2;
                                        btnsound.GetComponent<AudioSource>().Play();
                                        normalprevious2(hit1.collider.gameObject, player1card, clone.name);
                                        deckcardenabled = 1;
                                    }
                                    else if (hit1.collider.gameObject.name.Substring(0, hit1.collider.gameObject.name.Length - 1) =="11"&& hit1.collider.gameObject.name.Substring(hit1.collider.gameObject.name.Length - 1, 1) == "c"|| hit1.collider.gameObject.name.Substring(0, hit1.collider.gameObject.name.Length - 1) =="11" && hit1.collider.gameObject.name.Substring(hit1.collider.gameObject.name.Length - 1,1) =="s")
                                    {
                                        if (deckcardenabled == 0)
                                        {
                                            svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
                                        }
                                        card2enabled = card2enabled + 5;
                                        btnsound.GetComponent<AudioSource>().Play();
                                        normalprevious2(hit1.collider.gameObject, player1card, clone.name);
                                        deckcardenabled = 1;
                                    }
                                    else if (hit1.collider.gameObject.name.Substring(0, hit1.collider.gameObject.name.Length - 1) =="11"&& hit1.collider.gameObject.name.Substring(hit1.collider.gameObject.name.Length - 1, 1) == "d"|| hit1.collider.gameObject.name.Substring(0, hit1.collider.gameObject.name.Length - 1) =="11" && hit1.collider.gameObject.name.Substring(hit1.collider.gameObject.name.Length - 1,1) =="h")
                                    {
                                        card2enabled = 0;
                                        btnsound.GetComponent<AudioSource>().Play();
                                        normalprevious2(hit1.collider.gameObject, player1card, clone.name);
                                        deckcardenabled = 1;
                                        svblocks.text = (int.Parse(svblocks.text) + 1).ToString();
                                    }
                                    else if (deckcardenabled == 1)
                                    {
                                        normalprevious(hit1.collider.gameObject, player1card, clone.name);
                                    }
                                }
                                else
                                {
                                    if (chosensuit.Count == 0)
                                    {
                                        normalprevious(hit1.collider.gameObject, player1card, clone.name);
                                    }
                                    else
                                    {
                                        normalprevious(hit1.collider.gameObject, player1card, chosensuit[0]);
                                    }
                                }
                            }
                            else if (hit1.collider.tag == "player2tag")
                            {
                                // Player 2's taps follow the same rules as player 1's above.
                                clone = opencard[opencard.Count - 1];
                                if (card8enabled != 0 && deckcardenabled == 0)
                                {
                                    if (hit1.collider.gameObject.name.Substring(0, clone.name.Length - 1) == "8")
                                    {
                                        if (card8have == playerturn)
                                        {
                                            card8enabled = card8enabled + 1;
                                        }
                                        else
                                        {
                                            card8enabled = 1;
                                        }
                                        if (deckcardenabled == 0)
                                        {
                                            svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
                                        }
                                        card8have = playerturn;
                                        btnsound.GetComponent<AudioSource>().Play();
                                        normalprevious2(hit1.collider.gameObject, player2card, clone.name);
                                        deckcardenabled = 1;
                                    }
                                }
                                else if (card2enabled != 0)
                                {
                                    if (hit1.collider.gameObject.name.Substring(0, hit1.collider.gameObject.name.Length - 1) == "2")
                                    {
                                        if (deckcardenabled == 0)
                                        {
                                            svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
                                        }
                                        card2enabled = card2enabled + 2;
                                        btnsound.GetComponent<AudioSource>().Play();
                                        normalprevious2(hit1.collider.gameObject, player2card, clone.name);
                                        deckcardenabled = 1;
                                    }
                                    else if (hit1.collider.gameObject.name.Substring(0, hit1.collider.gameObject.name.Length - 1) == "11" && hit1.collider.gameObject.name.Substring(hit1.collider.gameObject.name.Length - 1, 1) == "c" || hit1.collider.gameObject.name.Substring(0, hit1.collider.gameObject.name.Length - 1) == "11" && hit1.collider.gameObject.name.Substring(hit1.collider.gameObject.name.Length - 1, 1) == "s")
                                    {
                                        if (deckcardenabled == 0)
                                        {
                                            svcounter.text = (int.Parse(svcounter.text) + 1).ToString();
                                        }
                                        card2enabled = card2enabled + 5;
                                        btnsound.GetComponent<AudioSource>().Play();
                                        normalprevious2(hit1.collider.gameObject, player2card, clone.name);
                                        deckcardenabled = 1;
                                    }
                                    else if (hit1.collider.gameObject.name.Substring(0, hit1.collider.gameObject.name.Length - 1) == "11" && hit1.collider.gameObject.name.Substring(hit1.collider.gameObject.name.Length - 1, 1) == "d" || hit1.collider.gameObject.name.Substring(0, hit1.collider.gameObject.name.Length - 1) == "11" && hit1.collider.gameObject.name.Substring(hit1.collider.gameObject.name.Length - 1, 1) == "h")
                                    {
                                        card2enabled = 0;
                                        btnsound.GetComponent<AudioSource>().Play();
                                        normalprevious2(hit1.collider.gameObject, player2card, clone.name);
                                        deckcardenabled = 1;
                                        svblocks.text = (int.Parse(svblocks.text) + 1).ToString();
                                    }
                                    else if (deckcardenabled == 1)
                                    {
                                        normalprevious(hit1.collider.gameObject, player2card, clone.name);
                                    }
                                }
                                else
                                {
                                    if (chosensuit.Count == 0)
                                    {
                                        normalprevious(hit1.collider.gameObject, player2card, clone.name);
                                    }
                                    else
                                    {
                                        normalprevious(hit1.collider.gameObject, player2card, chosensuit[0]);
                                    }
                                }
                            }
                        }
                    }
                    // After any release the held card's hand is laid out again, which snaps a
                    // dragged card into its slot, and the hold is dropped.
                    if (tempobjs != null && tempobjs.tag == "player1tag")
                    {
                        setpage(player1card);
                    }
                    if (tempobjs != null && tempobjs.tag == "player2tag")
                    {
                        setpage(player2card);
                    }
                    tempobjs = null;
                }
            }

        }
    }



    /// <summary>
    /// Checks a card a human player taps. When deckcardenabled is 1 the player has already played
    /// this turn, so a follow-up card must be the same rank or one rank either side. Ranks wrap at
    /// the ends: after 14, only 13, 2 or 14 can follow, and after 2, only 14, 3 or 2.
    /// normalprevious1 then also requires a rank or suit match with previouscard.
    /// </summary>
    void normalprevious(GameObject temp, List<GameObject> playercard, string previouscard)
    {
        if (deckcardenabled == 1)
        {
            // For example, top "14d" lets a tapped "13d", "2d" or "14s" through here, and
            // normalprevious1 then checks rank or suit.
            if (int.Parse(previouscard.Substring(0, previouscard.Length - 1)) == 14)
            {
                if (int.Parse(temp.name.Substring(0, temp.name.Length - 1)) == 13 || int.Parse(temp.name.Substring(0, temp.name.Length - 1)) == 2 || int.Parse(temp.name.Substring(0, temp.name.Length - 1)) == 14)
                {
                    normalprevious1(temp, playercard, previouscard);
                }
            }
            else if (int.Parse(previouscard.Substring(0, previouscard.Length - 1)) == 2)
            {
                if (int.Parse(temp.name.Substring(0, temp.name.Length - 1)) == 14 || int.Parse(temp.name.Substring(0, temp.name.Length - 1)) == 3 || int.Parse(temp.name.Substring(0, temp.name.Length - 1)) == 2)
                {
                    normalprevious1(temp, playercard, previouscard);
                }
            }
            else if (int.Parse(temp.name.Substring(0, temp.name.Length - 1)) == int.Parse(previouscard.Substring(0, previouscard.Length - 1)) + 1 || int.Parse(temp.name.Substring(0, temp.name.Length - 1)) == int.Parse(previouscard.Substring(0, previouscard.Length - 1)) - 1 || int.Parse(temp.name.Substring(0, temp.name.Length - 1)) == int.Parse(previouscard.Substring(0, previouscard.Length - 1)))
            {
                normalprevious1(temp, playercard, previouscard);
            }
        }
        else
        {
            // First card of the turn: only normalprevious1's rank or suit check applies, and a
            // card that fails it is not played.
            normalprevious1(temp, playercard, previouscard);
        }
    }

    /// <summary>
    /// Moves a card that passed the checks from its hand to the top of the pile, picks a suit when
    /// the computer plays a 14, updates the play stats, returns the cards under the top to the draw
    /// pile and lays the hand out. When the hand is then empty, it decides whether the player has
    /// gone out.
    /// </summary>
    void normalprevious2(GameObject temp, List<GameObject> playercard, string previouscard)
    {
        temp.tag = "opentag";

        // Any new top card cancels a suit chosen for an earlier 14.
        chosensuit.Clear();
        temppos = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.63f, 0f));
        temppos.z = 0;
        temp.transform.position = temppos;
        playercard.Remove(temp);
        opencard.Add(temp);
        // The computer picks a suit for its 14 by itself: the suit it holds most of. suitcount.Max
        // with IndexOf keeps the first maximum, so ties go to s, then c, then d, then h. For
        // example, counts 2,2,1,0 choose "14s".
        if (playerturn == "2" && temp.name.Substring(0, temp.name.Length - 1) == "14" && player2card.Count != 0)
        {
            int a = 0, b = 0, c = 0, d = 0;
            for (int x = 0; x < player2card.Count; x++)
            {
                if (player2card[x].name.Substring(player2card[x].name.Length - 1, 1) == "s")
                {
                    a++;
                }
                if (player2card[x].name.Substring(player2card[x].name.Length - 1, 1) == "c")
                {
                    b++;
                }
                if (player2card[x].name.Substring(player2card[x].name.Length - 1, 1) == "d")
                {
                    c++;
                }
                if (player2card[x].name.Substring(player2card[x].name.Length - 1, 1) == "h")
                {
                    d++;
                }
            }
            List<int> suitcount = new List<int>();
            suitcount.Add(a);
            suitcount.Add(b);
            suitcount.Add(c);
            suitcount.Add(d);
            int maximum = suitcount.Max();
            int index = suitcount.IndexOf(maximum);
            string suitcard = "";
            if (index == 0)
            {
                suitcard = "14s";
            }
            if (index == 1)
            {
                suitcard = "14c";
            }
            if (index == 2)
            {
                suitcard = "14d";
            }
            if (index == 3)
            {
                suitcard = "14h";
            }
            opencard[opencard.Count - 1].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + suitcard);
            chosensuit.Clear();
            // chosensuit holds the suit chosen for a 14. The next card is matched against it instead
            // of the real top card, until the next play clears it.
            chosensuit.Add(suitcard);
        }
        // highestcard counts the cards played since the last countdown; for example, a third card
        // in one turn raises the best combination to 3 if it was lower.
        highestcard++;
        if (highestcard > int.Parse(svhighestcardcombination.text))
        {
            svhighestcardcombination.text = (highestcard).ToString();
        }
        svtotalcardplayed.text = (int.Parse(svtotalcardplayed.text) + 1).ToString();
        // The cards under the new top are turned face down, moved to viewport (0.9, 0.63) and
        // added back to the draw pile.
        if (opencard.Count > 1)
        {
            for (int x = 0; x < opencard.Count - 1; x++)
            {
                opencard[x].tag = "notopentag";
                opencard[x].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
                temppos = Camera.main.ViewportToWorldPoint(new Vector2(0.9f, 0.63f));
                temppos.z = 0f;
                opencard[x].transform.position = temppos;
                opencard[x].SetActive(true);
                notopencard.Add(opencard[x]);
            }
            for (int x = 0; x < opencard.Count - 1; x++)
            {
                opencard.Remove(opencard[x]);
            }
        }
        // lastcardisone is cleared on every play and set again below only when player 1 cannot go
        // out.
        lastcardisone = false;
        setpage(playercard);
        if (playerturn == "1")
        {
            bool playerwon = false;
            foreach(string st in won)
            {
                if (st.Contains("1"))
                {
                    playerwon = true;
                }
            }
            // An empty hand counts only for a player who has not finished yet, and only if the
            // last card was not a 2, 8, 11, 13 or 14.
            if (player1card.Count == 0 && playerwon==false)
            {
                GameObject lastcardplayed = opencard[opencard.Count - 1];

                // Going out on a 2, 8, 11, 13 or 14 is refused: the player draws one card, counted
                // as a force pickup, and the hand is turned face down. After a 14 the countdown is
                // left to the suit picker, which sees lastcardisone and ends the turn.
                if (lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "2" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "8" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "11" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "13" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "14")
                {
                    svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + 1).ToString();
                    playerstartcard(temppos, "player1tag");
                    lastcardisone = true;
                    setpage(player1card);
                    for (int x = 0; x < player1card.Count; x++)
                    {
                        player1card[x].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("back_card");
                    }
                    if (lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) != "14")
                    {
                        counter = 1;
                        StartCoroutine(nextturnbtnaction());
                    }
                }
                else
                {
                    // When won.Count reaches playerno minus 1, the final alert ends the game;
                    // before that, the other alert's OK button continues play. With playerno 2,
                    // the first player to finish ends the game.
                    won.Add("1");
                    if (won.Count == PlayerPrefs.GetInt("playerno") - 1)
                    {
                        winalerttext.text = PlayerPrefs.GetString("p1username") + " WINS!";
                        winalertview.SetActive(true);
                        winsound.GetComponent<AudioSource>().Play();
                    }
                    else
                    {
                        winalerttext1.text = PlayerPrefs.GetString("p1username") + " WINS!";
                        winalertview1.SetActive(true);
                        winsound.GetComponent<AudioSource>().Play();
                    }
                }
            }
        }
        else if (playerturn == "2")
        {
            bool playerwon = false;
            foreach (string st in won)
            {
                if (st.Contains("2"))
                {
                    playerwon = true;
                }
            }
            if (player2card.Count == 0 && playerwon == false)
            {
                GameObject lastcardplayed = opencard[opencard.Count - 1];

                // The computer's forced draw leaves its hand face up, and lastcardisone is not set
                // for player 2.
                if (lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "2" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "8" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "11" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "13" || lastcardplayed.name.Substring(0, lastcardplayed.name.Length - 1) == "14")
                {
                    svtotalforcepickups.text = (int.Parse(svtotalforcepickups.text) + 1).ToString();
                    playerstartcard(temppos, "player2tag");
                    setpage(player2card);
                    for (int x = 0; x < player2card.Count; x++)
                    {
                        player2card[x].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("card/" + player2card[x].name);
                    }
                }
                else
                {
                    won.Add("2");
                    if (won.Count == PlayerPrefs.GetInt("playerno") - 1)
                    {
                        winalerttext.text = PlayerPrefs.GetString("p2username") + " WINS!";
                        winalertview.SetActive(true);
                        winsound.GetComponent<AudioSource>().Play();
                    }
                    else
                    {
                        winalerttext1.text = PlayerPrefs.GetString("p2username") + " WINS!";
                        winalertview1.SetActive(true);
                        winsound.GetComponent<AudioSource>().Play();
                    }
                }
            }
        }

    }

    /// <summary>
    /// Applies the effect of a card that has passed the checks and puts it on the pile. A 14 played
    /// as the first card of a turn, when no 13 is pending, opens the suit picker without any match
    /// check. Any other card must share its rank or its suit with previouscard. The card that
    /// previouscard names is either the top of the pile or the suit chosen for a 14.
    /// </summary>
    void normalprevious1(GameObject temp, List<GameObject> playercard, string previouscard)
    {
        // The picker button matching the 14's own suit is tinted, the other three are reset to
        // white, and the card is then played through normalprevious2.
        if (deckcardenabled == 0 && temp.name.Substring(0, temp.name.Length - 1) == "14" && card13enabled == 0)
        {
            deckcardenabled = 1;
            card2enabled = 0;
            card8enabled = 0;
            if (temp.name.Substring(temp.name.Length - 1, 1) == "s")
            {
                patternviewbtn[0].GetComponent<Image>().color = new Color(254.0f / 255.0f, 191.0f / 255.0f, 0.0f / 255.0f, 1.0f);
                patternviewbtn[1].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
                patternviewbtn[2].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
                patternviewbtn[3].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
            }
            else if (temp.name.Substring(temp.name.Length - 1, 1) == "h")
            {
                patternviewbtn[1].GetComponent<Image>().color = new Color(254.0f / 255.0f, 191.0f / 255.0f, 0.0f / 255.0f, 1.0f);
                patternviewbtn[0].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
                patternviewbtn[2].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
                patternviewbtn[3].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
            }
            else if (temp.name.Substring(temp.name.Length - 1, 1) == "d")
            {
                patternviewbtn[2].GetComponent<Image>().color = new Color(254.0f / 255.0f, 191.0f / 255.0f, 0.0f / 255.0f, 1.0f);
                patternviewbtn[1].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
                patternviewbtn[0].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
                patternviewbtn[3].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
            }
            else if (temp.name.Substring(temp.name.Length - 1, 1) == "c")
            {
                patternviewbtn[3].GetComponent<Image>().color = new Color(254.0f / 255.0f, 191.0f / 255.0f, 0.0f / 255.0f, 1.0f);
                patternviewbtn[1].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
                patternviewbtn[2].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
                patternviewbtn[0].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
            }
            patternview.SetActive(true);
            btnsound.GetComponent<AudioSource>().Play();
            normalprevious2(temp, playercard, previouscard);
        }
        else if (temp.name.Substring(0, temp.name.Length - 1) == previouscard.Substring(0, previouscard.Length - 1) || temp.name.Substring(temp.name.Length - 1, 1) == previouscard.Substring(previouscard.Length - 1, 1))
        {

            // A 13 must be covered: deckcardenabled goes back to 0, so the player either plays
            // another matching card or is charged a card by the next-turn button, and
            // card13enabled 1 keeps a 14 from skipping the match check.
            if (temp.name.Substring(0, temp.name.Length - 1) == "13")
            {
                card13enabled = 1;
                deckcardenabled = 0;
                card2enabled = 0;
                card8enabled = 0;
            }
            else if (temp.name.Substring(0, temp.name.Length - 1) == "2")
            {
                card13enabled = 0;
                deckcardenabled = 1;
                // 2s add up: each adds 2 to whatever pickup is already pending.
                card2enabled = card2enabled + 2;
                card8enabled = 0;
            }
            else if (temp.name.Substring(0, temp.name.Length - 1) == "11" && temp.name.Substring(temp.name.Length - 1, 1) == "c" || temp.name.Substring(0, temp.name.Length - 1) == "11" && temp.name.Substring(temp.name.Length - 1, 1) == "s")
            {
                card13enabled = 0;
                deckcardenabled = 1;
                card2enabled = card2enabled + 5;
                card8enabled = 0;
            }
            else if (temp.name.Substring(0, temp.name.Length - 1) == "11" && temp.name.Substring(temp.name.Length - 1, 1) == "d" || temp.name.Substring(0, temp.name.Length - 1) == "11" && temp.name.Substring(temp.name.Length - 1, 1) == "h")
            {
                card13enabled = 0;
                deckcardenabled = 1;
                card2enabled = 0;
                card8enabled = 0;
                svblocks.text = (int.Parse(svblocks.text) + 1).ToString();
            }
            else if (temp.name.Substring(0, temp.name.Length - 1) == "8")
            {
                card13enabled = 0;
                deckcardenabled = 1;
                card2enabled = 0;
                // A second 8 by the same player raises the skip count; an 8 after the other
                // player's sets it back to 1.
                if (card8have == playerturn)
                {
                    card8enabled = card8enabled + 1;
                }
                else
                {
                    card8enabled = 1;
                }
                card8have = playerturn;
            }
            else if (temp.name.Substring(0, temp.name.Length - 1) == "14")
            {
                card13enabled = 0;
                deckcardenabled = 1;
                card2enabled = 0;
                card8enabled = 0;
                if (temp.name.Substring(temp.name.Length - 1, 1) == "s")
                {
                    patternviewbtn[0].GetComponent<Image>().color = new Color(254.0f / 255.0f, 191.0f / 255.0f, 0.0f / 255.0f, 1.0f);
                    patternviewbtn[1].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
                    patternviewbtn[2].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
                    patternviewbtn[3].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
                }
                else if (temp.name.Substring(temp.name.Length - 1, 1) == "h")
                {
                    patternviewbtn[1].GetComponent<Image>().color = new Color(254.0f / 255.0f, 191.0f / 255.0f, 0.0f / 255.0f, 1.0f);
                    patternviewbtn[0].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
                    patternviewbtn[2].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
                    patternviewbtn[3].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
                }
                else if (temp.name.Substring(temp.name.Length - 1, 1) == "d")
                {
                    patternviewbtn[2].GetComponent<Image>().color = new Color(254.0f / 255.0f, 191.0f / 255.0f, 0.0f / 255.0f, 1.0f);
                    patternviewbtn[0].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
                    patternviewbtn[1].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
                    patternviewbtn[3].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
                }
                else if (temp.name.Substring(temp.name.Length - 1, 1) == "c")
                {
                    patternviewbtn[3].GetComponent<Image>().color = new Color(254.0f / 255.0f, 191.0f / 255.0f, 0.0f / 255.0f, 1.0f);
                    patternviewbtn[0].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
                    patternviewbtn[1].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
                    patternviewbtn[2].GetComponent<Image>().color = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f, 1.0f);
                }
                patternview.SetActive(true);
            }
            else
            {
                card13enabled = 0;
                deckcardenabled = 1;
                card2enabled = 0;
                card8enabled = 0;
            }
            // All effect fields are set before normalprevious2 runs its win check.
            btnsound.GetComponent<AudioSource>().Play();
            normalprevious2(temp, playercard, previouscard);
        }
    }
    /// <summary>
    /// Lays a hand out along the bottom of the screen, 0.1 viewport widths apart and centred. Up to
    /// 10 cards form one row at viewport y 0.12; from 11 cards on, the first 10 fill x 0.05 to 0.95
    /// and the rest form a centred second row at y 0.34. It writes the shared temppos field, which
    /// ends up holding the last card's position.
    /// </summary>
    void setpage(List<GameObject> playercard)
    {
        float diff = 0f;
        if (playercard.Count < 11)
        {
            // For example, 6 cards start at 0.55 - 0.3 = 0.25 and end at 0.75, and 7 cards start
            // at 0.5 - 0.3 = 0.2 and end at 0.8; both rows are centred on 0.5.
            if (playercard.Count % 2 == 0)
            {
                diff = 0.55f;
                // playercard.Count / 2 is integer division, so the offset steps in whole cards.
                diff = diff - 0.1f * (playercard.Count / 2);
            }
            else
            {
                diff = 0.5f;
                diff = diff - 0.1f * ((playercard.Count - 1) / 2);
            }
            for (int x = 0; x < playercard.Count; x++)
            {
                temppos = Camera.main.ViewportToWorldPoint(new Vector3(diff + x * 0.1f, 0.12f, 0f));
                temppos.z = 0;
                playercard[x].transform.position = temppos;
            }
        }
        else
        {

            diff = 0.05f;
            for (int x = 0; x < playercard.Count; x++)
            {
                // Start of the second row: 12 cards put 2 there from 0.55 - 0.1 = 0.45, and 13
                // cards put 3 there from 0.5 - 0.1 = 0.4.
                if (playercard.Count % 2 == 0)
                {
                    diff = 0.55f;
                    diff = diff - 0.1f * ((playercard.Count - 10) / 2);
                }
                else
                {
                    diff = 0.5f;
                    diff = diff - 0.1f * ((playercard.Count - 11) / 2);
                }
                if (x < 10)
                {
                    temppos = Camera.main.ViewportToWorldPoint(new Vector3(0.05f + x * 0.1f, 0.12f, 0f));
                }
                else
                {
                    temppos = Camera.main.ViewportToWorldPoint(new Vector3(diff + ((x - 10) * 0.1f), 0.34f, 0f));
                }
                temppos.z = 0;
                playercard[x].transform.position = temppos;
            }
        }
    }
}
