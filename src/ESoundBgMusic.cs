/*
 * Background music tracks; only BGM_01 is listed.
 */
using UnityEngine;

public enum ESoundBgMusic
{
	BGM_01
}
