// Stand-in for the in-app browser plugin. It keeps the page address, margins and visibility, and
// prints one line when a page shows.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public string Url { get; private set; }
	public bool Visible { get; private set; }

	public void Init(Action<string> cb) { }

	public void LoadURLWithData(string url)
	{
		Url = url;
		if (Visible) Engine.Print("WebView: " + Url);
	}

	public void SetMargins(int left, int top, int right, int bottom) { }

	public void SetVisibility(bool visibility)
	{
		if (visibility && !Visible) Engine.Print("WebView: " + Url);
		Visible = visibility;
	}
}
