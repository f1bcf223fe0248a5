/*
 * Music track identifiers passed to AudioManager.PlayMusic. MAX comes after the last track, so its
 * value equals the number of tracks.
 */
using UnityEngine;

public enum eMusic {
	mainMenu,
	gamePlay,
	MAX
};
