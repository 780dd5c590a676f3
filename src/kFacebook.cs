/*
 * Holds Facebook-related constants: Graph API request paths, invite screen texts, invite reward
 * and count limits, and login permission lists, with no logic or state beyond these values.
 */
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using Facebook.MiniJSON;
using UnityEngine.SocialPlatforms;
using Stores.Facebook;

public class kFacebook
{
    public const string kFBAPPID = "";
    /// <summary>
    /// Graph paths are relative to the API root; the friend list request caps results at 150 and
    /// asks for large pictures.
    /// </summary>
    public const string kFBMEAPIURL = "/me?fields=name,first_name,id,picture.type(large),email";
    public const string kFBFRIENDLIST = "/me/invitable_friends?limit=150&fields=name,id,picture.type(large)";
    public const string kAppUrl = "https://play.google.com/store/apps/details?id=com.example.wordfiends.gp";


    public const string kInviteFriends = "INVITE FRIENDS";
    public const string kSelectAll = "Select All";
    public const string kTotalReward = "Total Reward";
    public const string kSendInvites = "Send Friend Invites";


    public const string kInviteTitle = "Lets Play with Fiends";
    public const string kInviteMessage =    "Check out this game ! I am loving it";

    /// <summary>
    /// The reward cap of 10000 is twenty times the per-invite reward of 500.
    /// </summary>
    public const int maximumInviteReward = 10000;
    public const int inviteReward = 500;

    /// <summary>
    /// kMaxInviteCount of 500 is ten batches of BULK_INVITE_COUNT.
    /// </summary>
    public const int BULK_INVITE_COUNT = 50;
    public const int kMaxInviteCount = 500;


    /// <summary>
    /// Permission lists are string arrays typed as IEnumerable&lt;string&gt;, the type Facebook SDK
    /// login calls take.
    /// </summary>
    public static IEnumerable<string> KLOGINPERMISSION = new string[] { "public_profile", "email", "user_friends" };
    public static IEnumerable<string> KLOGINPUBLISHPERMISSION = new string[] { "publish_actions" };

    public const string kConnectToFBHeader = "Invite your friends and get gift";
    public const string kEpicChestLabel    = "+ FREE EPIC CHEST";
    public const string kConnectToFBBtnText = "Connect to facebook";
}
