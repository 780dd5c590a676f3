/*
 * Holds the data for one chest: state, type, level, unlock times, word count, a list of card ids
 * and a room id. Each field is exposed through a get/set property with no checks. The
 * four-argument constructor takes state, type and the two unlock times from its caller, and fixes
 * level to Silver, word count to 0 and room id to 1. The parameterless constructor leaves every
 * field at its default, so CardsList is null until assigned.
 */
using System.Collections.Generic;

public class mChest
{
    private int _unlockEndTime;
    private int _unlockTimeRequired;
    private ChestState _state;
    private ChestType _type;
    private ChestLevel _level;
    private int _wordsCount;
    private List<int> _cardsList;
    private int _roomID;

    public enum ChestState
    {
        Empty = 0,
        Add = 1,
        Lock = 2,
        Open = 3
    }

    /// <summary>
    /// ChestType has no member equal to 0, so a chest from the parameterless constructor has a Type
    /// that matches no named value.
    /// </summary>
    public enum ChestType 
    {
        Free = 1,
        Crown = 4,
        Victory = 11
    }

    /// <summary>
    /// These values are explicit and not in order: Wooden is 10, and no member is 0. A
    /// default-built chest therefore has a Level that matches no named member.
    /// </summary>
    public enum ChestLevel
    {
        Wooden = 10,
        Silver = 2,
        Golden = 3,
        Magical = 5,
        Giant = 6,
        SuperMagical = 7,
        Epic = 8,
        Legendary = 9
    }

    public mChest()
    {

    }

    public mChest(ChestState _currentChestState, ChestType _currentChestType, int _unlockEndTime, int _unlockTimeRequired)
    {
        State = _currentChestState;
        Type = _currentChestType;
        Level = ChestLevel.Silver;
        UnlockEndTime = _unlockEndTime;
        UnlockTimeRequired = _unlockTimeRequired;
        WordsCount = 0;
        RoomId = 1;
    }

    public int UnlockEndTime
    {
        get { return _unlockEndTime; }
        set { _unlockEndTime = value; }
    }

    public int UnlockTimeRequired
    {
        get { return _unlockTimeRequired; }
        set { _unlockTimeRequired = value; }
    }

    public ChestState State
    {
        get { return _state; }
        set { _state = value; }
    }

    public ChestType Type
    {
        get { return _type; }
        set { _type = value; }
    }

    public ChestLevel Level
    {
        get { return _level; }
        set { _level = value; }
    }

    public int WordsCount
    {
        get { return _wordsCount; }
        set { _wordsCount = value; }
    }

    public List<int> CardsList
    {
        get { return _cardsList; }
        set { _cardsList = value; }
    }

    public int RoomId
    {
        get { return _roomID; }
        set { _roomID = value; }
    }
}
