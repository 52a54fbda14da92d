/*
 * String version of the weighted picker, with a context menu entry printing 1000 drawn indices.
 */
using UnityEngine;

public class mDiceString : mDice<string> {
	[ContextMenu("test")]
	void Test() {
		for (int i = 0; i < 1000; i++) {
			print(GetAInt());
		}
	}
}
