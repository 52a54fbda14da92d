using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The lobby's list of games. Each game's key is its name in ReceiveGameParam.
/// </summary>
public class LobbyGameSelector : MonoBehaviour
{
    [Serializable]
    public class Game
    {
        public string key;
        public string sceneName;
        public string title;
        [TextArea]
        public string info;
        public GameObject button;
    }

    public Game[] games;

    [NonSerialized]
    public Game selectingGame;

    /// <summary>
    /// Offers every game when param is null, otherwise only those whose value is not 0, and selects
    /// the first one offered.
    /// </summary>
    public void Initialize(Dictionary<string, int> param)
    {
        selectingGame = null;
        foreach (Game game in games)
        {
            int value;
            bool offered = param == null || !param.TryGetValue(game.key, out value) || value != 0;
            game.button.SetActive(offered);
            if (offered && selectingGame == null)
            {
                selectingGame = game;
            }
        }
    }

    /// <summary>
    /// Called by a game's button.
    /// </summary>
    public void OnGameButton(GameObject button)
    {
        foreach (Game game in games)
        {
            if (game.button == button)
            {
                selectingGame = game;
            }
        }
    }

    public string SelectingGameTitleStr()
    {
        return selectingGame.title;
    }

    public string SelectingGameInfoStr()
    {
        return selectingGame.info;
    }
}
