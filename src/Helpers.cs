/*
 * Formats a time in seconds as zero-padded minutes and seconds; 125.4 rounds to 125 and gives
 * 02:05.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using System;

[System.Serializable]
public static class Helpers {
	public static string GetFormatTime( float time ){
		var inSeconds = (int)Mathf.Round( time );
		var minutes = inSeconds / 60;
		var seconds = inSeconds % 60;
		var returnValue = string.Empty;
		// Only values below 10 get a leading zero.
		if( minutes < 10 ) returnValue += "0";
		returnValue += minutes + ":";
		if( seconds < 10 ) returnValue += "0";
		returnValue += seconds;
		return returnValue;
	}
}
