// Stand-in for the host program (Unity's player on the phone): loads the first scene and turns typed commands into
// touches, typing and waiting; `show` prints what is on screen.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class PlayerHost
{
	// Loads the first scene of the index, as the phone does when the app starts.
	public static void Start()
	{
		System.Reflection.Assembly.Load("Assembly-CSharp");
		EngineHost.LoadScene("Title");
		EngineHost.Frame();
	}

	// One command line: tap PATH | type PATH TEXT | wait SECONDS | show | pause | resume. Returns what it prints.
	public static string Execute(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		GameObject go = w.Length > 1 && (w[0] == "tap" || w[0] == "type") ? EngineHost.Find(w[1]) : null;
		switch (w[0])
		{
		case "tap":
			if (go == null || !go.activeInHierarchy) return "no active object " + (w.Length > 1 ? w[1] : "");
			foreach (UIButtonColor b in go.GetComponents<UIButtonColor>())
				if (!b.isEnabled) return "button disabled: " + w[1];
			string mask = Mask();
			if (mask != null) return mask + " mask up: " + w[1];
			// Only OnClick is sent here. On the phone, NGUI's UICamera sends OnPress(true) and
			// then OnPress(false) to the touched object before OnClick.
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			EngineHost.Frame();
			return "";
		case "type":
			UIInput[] inputs = go == null ? new UIInput[0] : go.GetComponents<UIInput>();
			if (inputs.Length == 0) return "no input " + (w.Length > 1 ? w[1] : "");
			inputs[0].text = w.Length > 2 ? w[2] : "";
			inputs[0].Submit();
			EngineHost.Frame();
			return "";
		case "wait":
			EngineHost.RunSeconds(w.Length > 1 ? float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture) : 1f);
			return "";
		case "pause":
		case "resume":
			EngineHost.SendToAll("OnApplicationPause", w[0] == "pause");
			EngineHost.Frame();
			return "";
		case "show":
			return Show();
		}
		return "unknown command: " + w[0];
	}

	// The mask that is up (screen, dialog or network), or null: on the phone it catches every touch.
	static string Mask()
	{
		GameObject sc = EngineHost.Find("/ScreenController"), dc = EngineHost.Find("/DialogController"), nc = EngineHost.Find("/NetworkController");
		foreach (vhs_ScreenController c in sc == null ? new vhs_ScreenController[0] : sc.GetComponents<vhs_ScreenController>())
			if (c.CheckScreenMask()) return "screen";
		foreach (vhs_DialogController c in dc == null ? new vhs_DialogController[0] : dc.GetComponents<vhs_DialogController>())
			if (c.CheckDialogMask()) return "dialog";
		foreach (vhs_NetworkController c in nc == null ? new vhs_NetworkController[0] : nc.GetComponents<vhs_NetworkController>())
			if (c.CheckNetworkMask()) return "network";
		return null;
	}

	// The current screen, the open dialogs and every active label, sprite, texture, input, button, web view and playing sound.
	public static string Show()
	{
		StringBuilder b = new StringBuilder();
		GameObject sc = EngineHost.Find("/ScreenController");
		vhs_ScreenController[] scs = sc == null ? new vhs_ScreenController[0] : sc.GetComponents<vhs_ScreenController>();
		b.Append("screen: ").Append(scs.Length > 0 ? scs[0].GetCurrentScreen().ToString() : Application.loadedLevelName).Append('\n');
		List<string> dialogs = new List<string>();
		foreach (GameObject r in EngineHost.Roots())
			if (r.activeSelf && r.name.StartsWith("DIALOG_")) dialogs.Add(r.name);
		b.Append("dialogs: ").Append(string.Join(" ", dialogs.ToArray())).Append('\n');
		foreach (GameObject r in EngineHost.Roots())
			if (r.activeSelf) Widgets(b, r);
		return b.ToString();
	}

	static void Widgets(StringBuilder b, GameObject g)
	{
		string path = EngineHost.PathOf(g);
		UIButtonColor[] buttons = g.GetComponents<UIButtonColor>();
		if (buttons.Length > 0 || g.GetComponents<vhs_MessageTransfar>().Length > 0)
			b.Append("button ").Append(path).Append(buttons.Length == 0 || buttons[0].isEnabled ? " enabled\n" : " disabled\n");
		foreach (Component c in g.GetComponents<Component>())
		{
			if (c is UILabel) b.Append("label ").Append(path).Append(" \"").Append(((UILabel)c).text).Append("\"\n");
			else if (c is UISprite) b.Append("sprite ").Append(path).Append(' ').Append(((UISprite)c).spriteName).Append('\n');
			else if (c is UITexture) b.Append("texture ").Append(path).Append(' ').Append(((UITexture)c).mainTexture == null ? "-" : ((UITexture)c).mainTexture.name).Append('\n');
			else if (c is UIInput) b.Append("input ").Append(path).Append(" \"").Append(((UIInput)c).text).Append("\"\n");
			else if (c is AudioSource && ((AudioSource)c).isPlaying) b.Append("sound ").Append(path).Append(' ').Append(((AudioSource)c).clip == null ? "-" : ((AudioSource)c).clip.name).Append(" volume ").Append(((AudioSource)c).volume).Append('\n');
			else if (c is WebViewObject) b.Append("webview ").Append(path).Append(' ').Append(((WebViewObject)c).Url).Append(((WebViewObject)c).Visible ? " visible" : " hidden").Append('\n');
		}
		for (int i = 0; i < g.transform.childCount; i++)
			if (g.transform.GetChild(i).gameObject.activeSelf) Widgets(b, g.transform.GetChild(i).gameObject);
	}
}
