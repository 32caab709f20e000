using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts games in the example host as a user does, and reads the cards from the scene.
/// </summary>
static class table {
	public static string[] names = { "Ann", "Bob", "Cy", "Di", "Ed" };
	public static host game;
	public static string screen, tapped;
	public static int held;

	/// <summary>A game started from the menu with MODE ("singlebtn", "playbtn 1"), at the first seed whose deal fits want.</summary>
	public static host deal (string mode, Func<bool> want) {
		for (int seed = 1; seed < 30000; seed++) {
			game = new host(seed);
			for (int i = 0; i < 5; i++) {
				game.act("type username " + i + " " + names[i]);
			}
			screen = game.act("click " + mode);
			if (want()) {
				return game;
			}
		}
		throw new Exception("no seed deals that");
	}

	public static string[] hand (int player) {
		return GameObject.FindGameObjectsWithTag("player" + player + "tag").Select(card => card.name).ToArray();
	}

	public static string top { get { return GameObject.FindGameObjectsWithTag("opentag")[0].name; } }
	public static string rank (string card) { return card.Substring(0, card.Length - 1); }
	public static string suit (string card) { return card.Substring(card.Length - 1); }
	public static bool matches (string card, string on) { return rank(card) == rank(on) || suit(card) == suit(on); }
	public static bool power (string card) { return new[] { "2", "8", "11", "13", "14" }.Contains(rank(card)); }
	public static bool counter (string card) { return rank(card) == "2" || rank(card) == "11"; }
	public static bool black11 (string card) { return card == "11s" || card == "11c"; }
	public static bool ontop (string card, string wanted) { return rank(card) == wanted && matches(card, top); }
	public static bool plain (string card) { return new[] { "3", "4", "5", "6", "7", "9", "10", "12" }.Contains(rank(card)); }
	/// <summary>Whether the last screen shows that view (GameObject field), by its whole name.</summary>
	public static bool shown (string view) {
		return screen.Split('\n').Any(line => line == "shown: " + view || line.StartsWith("shown: " + view + " "));
	}

	/// <summary>The text that the last screen shows for a Text field.</summary>
	public static string text (string field) {
		return screen.Split('\n').First(line => line.StartsWith(field + ": ")).Substring(field.Length + 2);
	}

	/// <summary>The cards in the last screen's bottom hand row, left to right.</summary>
	public static string[] row () {
		return screen.Split('\n').First(line => line.StartsWith("hand: ")).Substring(6).Split(' ', StringSplitOptions.RemoveEmptyEntries);
	}

	public static bool has (int player, Func<string, bool> want) { return hand(player).Any(want); }
	public static string first (int player, Func<string, bool> want) { return hand(player).First(want); }

	/// <summary>Ends the turn and lets the five-second hand-over pass.</summary>
	public static string handover (host game) {
		game.act("click nextturnbtn");
		return screen = game.act("wait 5");
	}

	/// <summary>Whether the last screen shows the hand-over count or the computer thinking.</summary>
	public static bool waiting () { return shown("counttext") || shown("analysisview"); }

	/// <summary>Ends the turns, answering a pick-up alert with OK, until player 1 holds n cards or more and has the turn.</summary>
	public static bool grow (host game, int n) {
		for (int turn = 0; turn < 30; turn++) {
			if (hand(1).Length >= n && shown("arrowimg0") && !shown("pickupalertview") && !waiting()) {
				return true;
			}
			game.act(shown("pickupalertview") ? "click pickupalertokbtn" : "click nextturnbtn");
			screen = game.act("wait 5");
		}
		return false;
	}

	/// <summary>
	/// Plays on as the players would until done() holds, false if it never does in 300 turns: the
	/// player whose hand shows answers an alert with OK, taps each card once, picks spades after a
	/// 14 and ends the turn; a finish alert is answered with OK; the computer plays by itself.
	/// </summary>
	public static bool playuntil (host game, Func<bool> done) {
		bool go (string action) {
			screen = game.act(action);
			return done();
		}
		screen = game.act("wait 0");
		for (int turn = 0; turn < 300; turn++) {
			if (shown("winalertview1") && go("click winalertokbtn")) {
				return true;
			}
			if (shown("pickupalertview") && go("click pickupalertokbtn")) {
				return true;
			}
			int player = Enumerable.Range(1, 5).First(p => shown("arrowimg" + (p - 1)));
			if (!waiting() && !(game.script is single && player == 2)) {
				foreach (string card in hand(player)) {
					if (!hand(player).Contains(card)) {
						continue;
					}
					held = hand(player).Length;
					tapped = card;
					if (go("tap " + card)) {
						return true;
					}
					if (shown("patternview") && go("click patternviewbtn 0")) {
						return true;
					}
					if (waiting() || shown("winalertview")) {
						break;
					}
				}
				if (!waiting() && !shown("winalertview") && go("click nextturnbtn")) {
					return true;
				}
			}
			do {
				if (go("wait 1")) {
					return true;
				}
			} while (waiting());
		}
		return false;
	}
}
