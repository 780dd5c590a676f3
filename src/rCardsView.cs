/*
 * Inspector references for the cards screen: a label, group object, grid and description per
 * rarity, the scroll view, particle objects and character animation components.
 */
using UnityEngine;
using UnityEngine.UI;

public class rCardsView : MonoBehaviour {

	public Text commonLbl;
	public Text rareLbl;
	public Text epicLbl;
	public Text legendaryLbl;
	public GameObject header;
	public GameObject commonCards;
	public GameObject rareCards;
	public GameObject epicCards;
	public GameObject legendaryCards;
	public RectTransform content;
	public ScrollRect scrollView;
	public GridLayoutGroup commonCardsGrid;
	public GridLayoutGroup rareCardsGrid;
	public GridLayoutGroup epicCardsGrid;
	public GridLayoutGroup legendaryCardsGrid;

	public Text commonDescriptionLbl;
	public Text rareDescriptionLbl;
	public Text epicDescriptionLbl;
	public Text legendaryDescriptionLbl;

	public GameObject epicParticles;
	public GameObject legendaryParticles;

	public Animator cardsCharacterAnimation;
	public AnimateLeftRight animator;
}
