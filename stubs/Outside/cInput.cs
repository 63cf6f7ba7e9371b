// Stand-in for cInput, the input-binding asset the scripts read their controls through; written from its
// callers in src/ (GetKey/GetKeyDown/GetKeyUp/GetAxis/GetText by action name). Each action is bound to one
// KeyCode, each axis to a negative/positive key pair giving -1, 0 or 1; everything is read through
// UnityEngine.Input. The bindings are fixed defaults: the table below is the whole configuration.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class cInput {
	// Actions: Player1's names (SwapPlayers.Player1Controls, Change, Zoom Button) and Player2's (_P2).
	static readonly Dictionary<string, KeyCode> Keys = new Dictionary<string, KeyCode> {
		{ "Up", KeyCode.UpArrow },        { "Up_P2", KeyCode.W },
		{ "Down", KeyCode.DownArrow },    { "Down_P2", KeyCode.S },
		{ "Left", KeyCode.LeftArrow },    { "Left_P2", KeyCode.A },
		{ "Right", KeyCode.RightArrow },  { "Right_P2", KeyCode.D },
		{ "Jump", KeyCode.Space },        { "Jump_P2", KeyCode.G },
		{ "Dash", KeyCode.C },            { "Dash_P2", KeyCode.B },
		{ "Run", KeyCode.LeftShift },     { "Run_P2", KeyCode.LeftControl },
		{ "Action", KeyCode.Mouse0 },     { "Action_P2", KeyCode.Mouse1 },
		{ "Use", KeyCode.X },             { "Use_P2", KeyCode.H },
		{ "ResetCursor", KeyCode.R },     { "ResetCursor_P2", KeyCode.T },
		{ "PrevItem", KeyCode.Q },        { "PrevItem_P2", KeyCode.Alpha1 },
		{ "NextItem", KeyCode.E },        { "NextItem_P2", KeyCode.Alpha2 },
		{ "UseItem", KeyCode.F },         { "UseItem_P2", KeyCode.Alpha3 },
		{ "Change", KeyCode.Tab },
		{ "Zoom Button", KeyCode.Z },
	};

	// Axes: (negative key, positive key).
	static readonly Dictionary<string, (KeyCode neg, KeyCode pos)> Axes = new Dictionary<string, (KeyCode, KeyCode)> {
		{ "Horizontal", (KeyCode.LeftArrow, KeyCode.RightArrow) }, { "Horizontal_P2", (KeyCode.A, KeyCode.D) },
		{ "Vertical", (KeyCode.DownArrow, KeyCode.UpArrow) },      { "Vertical_P2", (KeyCode.S, KeyCode.W) },
		{ "MiraX", (KeyCode.J, KeyCode.L) },                       { "MiraX_P2", (KeyCode.Keypad4, KeyCode.Keypad6) },
		{ "MiraY", (KeyCode.K, KeyCode.I) },                       { "MiraY_P2", (KeyCode.Keypad2, KeyCode.Keypad8) },
		{ "Zoom", (KeyCode.Minus, KeyCode.Equals) },               { "Zoom_P2", (KeyCode.KeypadMinus, KeyCode.KeypadPlus) },
	};

	static KeyCode Key(string name) {
		KeyCode k;
		if (!Keys.TryGetValue(name, out k)) throw new ArgumentException("cInput: no key bound to '" + name + "'");
		return k;
	}

	public static bool GetKey(string name) { return Input.GetKey(Key(name)); }
	public static bool GetKeyDown(string name) { return Input.GetKeyDown(Key(name)); }
	public static bool GetKeyUp(string name) { return Input.GetKeyUp(Key(name)); }
	public static string GetText(string name) { return Key(name).ToString(); }

	public static float GetAxis(string name) {
		(KeyCode neg, KeyCode pos) a;
		if (!Axes.TryGetValue(name, out a)) throw new ArgumentException("cInput: no axis named '" + name + "'");
		return (Input.GetKey(a.pos) ? 1f : 0f) - (Input.GetKey(a.neg) ? 1f : 0f);
	}
}
