/*
 * Defines thirteen game states, numbered from zero for Menu through twelve for Replay.
 */
using UnityEngine;

public enum eGameState{ Menu, CharacterSelection, Leaderboard, GoldShop, Settings, Credits, GamePlay, ScreenShot, GiftScreen, GoldenGiftScreen, PhotoShare, Pause, Replay }
