/*
 * Plain data holder pairing a word with the player's and the enemy's scores for it, exposed
 * through get/set properties over private fields.
 */
using SmartLocalization;
using UnityEngine;

public class mWordStat
{
    public string Word
    {
        get { return _word; }
        set { _word = value; }
    }

    public int PlayerScore
    {
        get { return _playerScore; }
        set { _playerScore = value; }
    }

    public int EnemyScore
    {
        get { return _enemyScore; }
        set { _enemyScore = value; }
    }

    private string	_word;
    private	int		_playerScore;
    private	int		_enemyScore;
}
