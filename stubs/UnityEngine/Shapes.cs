// Stand-in for the structure of the game's prefabs and scene: only what the code needs, by type and field name.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>One entry of the shape table: how many elements a field holds, which components its objects carry,
    /// which field's object they sit under, where they sit, whose objects they are, or that they start hidden.</summary>
    class Shape
    {
        public int count;
        public string parts, under, sameAs;
        public float x;
        public bool hidden;
    }

    static class Shapes
    {
        /// <summary>The side of a board cell; cells sit on a 4x4 grid centred on wordsGrid (rWordsBoard is built in Placeholders.Board).</summary>
        internal const float cellSize = 100f;

        /// <summary>Keys are a prefab name, or "Type.field" of a script added to a placeholder.</summary>
        internal static readonly Dictionary<string, Shape> table = new Dictionary<string, Shape>
        {
            ["WordsBoard"] = new Shape { parts = "cWordsBoardTouches" },
            ["BattleLog"] = new Shape { parts = "SimpleScroller listType=BattleLogs, eBattleLog" },
            ["RoomSelection"] = new Shape { parts = "eRoomSelection" },
            ["UserProfile"] = new Shape { parts = "eUserProfile" },
            ["Result"] = new Shape { parts = "eResult" },
            ["Leaderboard"] = new Shape { parts = "SimpleScroller listType=Leaderboard" },
            ["rResult.usedWordsPanel"] = new Shape { parts = "SimpleScroller listType=ResultUsedWords" },
            ["rResult.allWordsPanel"] = new Shape { parts = "SimpleScroller listType=ResultAllWords" },
            ["SimpleScroller.cellViewPrefab"] = new Shape { parts = "CellView" },
            ["GameHud"] = new Shape { parts = "eHud" },
            ["Settings"] = new Shape { parts = "eSettings" },
            ["RateUs"] = new Shape { parts = "eRateUs" },
            ["rRateUs.rateUsStars"] = new Shape { count = 5 },
            ["ChestInfo"] = new Shape { parts = "eChestInfo" },
            ["ChestOpen"] = new Shape { parts = "eChestOpen" },
            ["MatchMaking"] = new Shape { parts = "eMatchMaking" },

            ["rRoomSelection.roomGameObjects"] = new Shape { count = 7, parts = "rRoomInfo, eRoomInfo, Button, Image", under = "panel", x = 600 },
            ["rRoomSelection.roomList"] = new Shape { sameAs = "roomGameObjects" },
            ["rRoomSelection.byDefaultRoomParent"] = new Shape { under = "panel" },
            ["rRoomSelection.left"] = new Shape { x = -600 },
            ["rRoomSelection.right"] = new Shape { x = 600 },
            ["rRoomSelection.startSetting"] = new Shape { parts = "ePlayer, Text" },
            ["rRoomSelection.FireParticleObject"] = new Shape { count = 7 },
            ["rRoomSelection.victoryChestRefs"] = new Shape { count = 4 },
            ["rRoomSelection.chestObjects"] = new Shape { count = 4 },
            ["rRoomSelection.chestAwardAnimator"] = new Shape { count = 4 },
            ["rRoomSelection.chestOpenAnimator"] = new Shape { count = 4 },
            ["rRoomSelection.chestTimerGlows"] = new Shape { count = 4 },
            ["rRoomSelection.chestTimeBgs"] = new Shape { count = 4 },
            ["rRoomSelection.chestOpenBgs"] = new Shape { count = 4 },
            ["rRoomSelection.chestOpenGlows"] = new Shape { count = 4 },
            ["rRoomSelection.chestRoomNumberTxts"] = new Shape { count = 4 },
            ["rRoomSelection.chestEmptyBgs"] = new Shape { count = 4 },
            ["rRoomSelection.chestStateTxts"] = new Shape { count = 4 },
            ["rRoomSelection.chestTimeLeftTxts"] = new Shape { count = 4 },
            ["rRoomSelection.clockPins"] = new Shape { count = 4 },

            ["rFiendsGesture.animators"] = new Shape { count = 15 },
            ["rMatchMaking.opponentFiendsAnimators"] = new Shape { count = 15 },
            ["rMatchMaking.titleSprites"] = new Shape { count = 7 },
            ["rFiendMarketItems.fiendsList"] = new Shape { count = 3 },
            ["rFiendMarketItems.eyewearImages"] = new Shape { count = 3 },
            ["rFiendMarketItems.headwearImages"] = new Shape { count = 3 },
            ["rFiendMarketItems.neckwearImages"] = new Shape { count = 3 },
            ["rFiendMarketItems.fiendsImages"] = new Shape { count = 3 },
            ["rBackground.roomBackgroundsSprite"] = new Shape { count = 7 },
            ["rStarterPack.roomBannerSprites"] = new Shape { count = 8 },
            ["rLoading.loadingSprite"] = new Shape { parts = "Image fillAmount=0" },

            ["rMarket.GemsItems"] = new Shape { parts = "3*rMarketItem" },
            ["rMarket.CoinsItems"] = new Shape { parts = "3*rMarketItem" },
            ["rMarket.ChestsItems"] = new Shape { parts = "3*rMarketItem" },
            ["PurchaseConfirmation"] = new Shape { parts = "ePurchaseConfirmation" },

            ["rResult.wordGridBgs"] = new Shape { count = 16 },
            ["rResult.wordGridCharactersTxt"] = new Shape { count = 16 },
            ["rBattleLogRow.boardLetters"] = new Shape { count = 16 },
            ["rChestOpenCard.arrowImg"] = new Shape { parts = "Image sprite=arrowSprite" },
            ["rChestInfo.guranteeCardsParents"] = new Shape { count = 3, hidden = true },
            ["rChestInfo.guranteeCardImgs"] = new Shape { count = 3 },
            ["rChestInfo.guranteeCardxCount"] = new Shape { count = 3 },
            ["rChestInfo.guranteeCardLbl"] = new Shape { count = 3 },
            ["rChatItem.chatBubblesObjects"] = new Shape { count = 6 },

            // Objects that the code shows only when something happens (dialogs, notices, blockers, bubbles, effects) start hidden.
            ["rTutorial.FiendMessage"] = new Shape { hidden = true },
            ["rTutorial.darkBg"] = new Shape { hidden = true },
            ["rTutorial.hand"] = new Shape { hidden = true },
            ["rMainHud.shopNotificationObject"] = new Shape { hidden = true },
            ["rMainHud.blocker"] = new Shape { hidden = true },
            ["rMatchMaking.opponentPicture"] = new Shape { hidden = true },
            ["rMatchMaking.prizeText"] = new Shape { hidden = true },
            ["rMatchMaking.instantGlow"] = new Shape { hidden = true },
            ["rMatchMaking.instantRoundGlow"] = new Shape { hidden = true },
            ["rHud.blitzTurnImage"] = new Shape { hidden = true },
            ["rHud.bothGoImage"] = new Shape { hidden = true },
            ["rHud.chatDialog"] = new Shape { hidden = true },
            ["rHud.playerChatMessageObject"] = new Shape { hidden = true },
            ["rHud.playerMessageBubble"] = new Shape { hidden = true },
            ["rHud.opponentMessageBubble"] = new Shape { hidden = true },
            ["rHud.reconnecting"] = new Shape { hidden = true },
            ["rHud.noInternetDialog"] = new Shape { hidden = true },
            ["rHud.blocker"] = new Shape { hidden = true },
            ["rWordsBoard.blocker"] = new Shape { hidden = true },
            ["rWordsBoard.animatedTextSprite"] = new Shape { hidden = true },
            ["rWordsBoard.floatingText"] = new Shape { hidden = true },
            ["rWordsBoard.opponentLeft"] = new Shape { hidden = true },
            ["rWordsBoard.handImage"] = new Shape { hidden = true },
            ["rResult.starsParticleObj"] = new Shape { hidden = true },
            ["rResult.rematchMessage"] = new Shape { hidden = true },
            ["rResult.rematchText"] = new Shape { hidden = true },
            ["rChestInfo.guranteeContainer"] = new Shape { hidden = true },
            ["rChestInfo.blocker"] = new Shape { hidden = true },
            ["rChestOpen.openBox"] = new Shape { hidden = true },
            ["rChestOpen.CardsCounterAnimator"] = new Shape { hidden = true },
            ["rChestOpen.chestBoxParticle"] = new Shape { hidden = true },
            ["rChestOpenCard.upgradeAvailbleTxtLbl"] = new Shape { hidden = true },
            ["rChestOpenCard.legendaryGatherParticle"] = new Shape { hidden = true },
            ["rChestOpenCard.legendaryBlastParticle"] = new Shape { hidden = true },
            ["rChestOpenCard.legendaryTrailParticle"] = new Shape { hidden = true },

            ["rChestLevels.woodenChestSprites"] = new Shape { count = 4 },
            ["rChestLevels.crownChestSprites"] = new Shape { count = 4 },
            ["rChestLevels.silverChestSprites"] = new Shape { count = 4 },
            ["rChestLevels.goldenChestSprites"] = new Shape { count = 4 },
            ["rChestLevels.magicalChestSprites"] = new Shape { count = 4 },
            ["rChestLevels.giantChestSprites"] = new Shape { count = 4 },
            ["rChestLevels.superMagicalChestSprites"] = new Shape { count = 4 },
            ["rChestLevels.epicChestSprites"] = new Shape { count = 4 },
            ["rChestLevels.legendaryChestSprites"] = new Shape { count = 4 },
        };

        /// <summary>How many blank assets Resources.LoadAll finds in a folder.</summary>
        internal static readonly Dictionary<string, int> folders = new Dictionary<string, int>
        {
            ["ProfilePictures"] = 6,
            ["TempProfilePictures"] = 2,
        };
    }
}
