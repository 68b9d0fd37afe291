/*
 * Unity component that caches the mPlayerControl on its own GameObject in Start. Its OnDrawGizmos
 * callback returns early when the game is not playing.
 */
using System.Collections.Generic;
using ExitGames.Client.GUI;
using UnityEngine;

public class TextGizmo : MonoBehaviour
	{

	void Start(){
		_Player = gameObject.GetComponent<mPlayerControl>();
	}

	void OnDrawGizmos(){


		if (!Application.isPlaying) {
			return;
		}
	}

	Dictionary<char, string> texturePathLookup;
	Camera editorCamera;

	readonly int CHAR_TEXTURE_HEIGHT = 8;
	readonly int CHAR_TEXTURE_WIDTH = 6;
	readonly string characters = "abcdefghijklmnopqrstuvwxyz0123456789";

		mPlayerControl _Player;


}
