/*
 * GameObject version of the weighted picker, with a context menu entry printing 100 drawn indices.
 */
using UnityEngine;

public class mDiceGameObject : mDice<GameObject> {

    [ContextMenu("test")]
    void test() {
        for (int i = 0; i < 100; i++) {
            print(GetAInt());
        }
    }
}
