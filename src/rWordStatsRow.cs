/*
 * Table-view cell exposing one word-stats row's UI parts: word and score texts, highlight
 * background and clickable object.
 */
using UnityEngine;
using UnityEngine.UI;
using Tacticsoft;

public class rWordStatsRow : TableViewCell 
{
	public Text		wordTxt;
	public Text		playerPoints;
	public Text		enemyPoints;

	public GameObject	highlightBg;

	public GameObject	clickableObject;
}
