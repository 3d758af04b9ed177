// Stand-in for the online matchmaking service that the lobby talks to (no network, no online play):
// its matches are those listed in matches.txt beside it plus those created here. It answers the
// lobby by SendMessage: the match panel gets DisplayMatches and NextPageExists, the game manager
// NommePatinoire and EnterOnlineMode. A match row is an eight-character name, the players digit
// and the three-digit passcode ("000": open).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class NetworkMGMT : MonoBehaviour
{
	const int RowsPerPage = 4;
	public GameObject matchPanel;
	public GameObject gameMGMT;
	public bool passworded;
	List<string> matches;
	int askedPage;
	string joined;

	static string Row(string name, string players, string passcode) { return name.PadRight(8).Substring(0, 8) + players + passcode; }

	public void SwitchOnMM()
	{
		if (matches != null) return;
		matches = new List<string>();
		foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "matches.txt")))
		{
			string[] f = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (f.Length == 3 && !line.StartsWith("#")) matches.Add(Row(f[0], f[1], f[2]));
		}
		Debug.Log("NetworkMGMT: matchmaking on, " + matches.Count + " matches");
	}

	public void AskMatchList(int page)
	{
		askedPage = page;
		var rows = new string[RowsPerPage];
		for (int i = 0; i < RowsPerPage; i++)
			rows[i] = page * RowsPerPage + i < matches.Count ? matches[page * RowsPerPage + i] : "";
		matchPanel.SendMessage("DisplayMatches", rows);
		if ((page + 1) * RowsPerPage < matches.Count) matchPanel.SendMessage("NextPageExists");
	}

	public void JoinMatchNumber(int row) { Join(askedPage * RowsPerPage + row); }

	void Join(int m)
	{
		if (m >= matches.Count) { Debug.LogError("NetworkMGMT: no match " + m); return; }
		joined = matches[m];
		Debug.Log("NetworkMGMT: joined match " + joined.Substring(0, 8).Trim());
		gameMGMT.SendMessage("EnterOnlineMode");
	}

	public void relayGameOptions(bool passworded) { this.passworded = passworded; }

	public void AskFullMatchListBeforeCreate(int passcode)
	{
		string match = Row("Match" + (matches.Count + 1), "1", passcode.ToString("000"));
		matches.Add(match);
		gameMGMT.SendMessage("NommePatinoire", match.Remove(8, 1));
		Join(matches.Count - 1);
	}

	public void PlayerQuit()
	{
		if (joined != null) Debug.Log("NetworkMGMT: left match " + joined.Substring(0, 8).Trim());
		joined = null;
	}
}
