/*
 * Holds the friends widget lists as static ObservableCollections shared by every instance, fills
 * them once with generated sample entries, and hands them out through the getter methods.
 * InitalizeFriendsList runs the fill only while IsInitialLoaded is false, then sets the flag and
 * publishes a FriendsListRequestCountChange event, so later calls do nothing beyond resolving the
 * event aggregator. The getters return the collection objects themselves, so callers see later Add
 * calls on them. Initialization replaces five of the collections with new ones, so a reference
 * taken before the first fill points at the earlier, discarded collection. FriendsListObject is
 * the entry type, turning a status string into a FriendsListStatusEnum value.
 */
namespace IXVEVO.UnifiedLogin.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Interop;
    using IXVEVO.UnifiedLogin.Events;
    using IXVEVO.UnifiedLogin.Events.Internal;
    using Microsoft.CSharp.RuntimeBinder;
    using Newtonsoft.Json;
    using Prism.Events;


    public class FriendsWidgetHelper
    {
        /// <summary>
        /// Static flag guarding the one-time fill; it is shared process-wide, so once any instance
        /// initializes, no instance refills the lists.
        /// </summary>
        public static bool IsInitialLoaded = false;
        /// <summary>
        /// Unlike the other lists, this one is never replaced in InitalizeFriendsList, so it keeps
        /// any entries already added and receives two more per loop pass.
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<FriendsListObject> MainFriendList = new System.Collections.ObjectModel.ObservableCollection<FriendsListObject>();
        public static System.Collections.ObjectModel.ObservableCollection<FriendsListObject> OnlineFriendsList = new System.Collections.ObjectModel.ObservableCollection<FriendsListObject>();
        public static System.Collections.ObjectModel.ObservableCollection<FriendsListObject> OfflineFriendsList = new System.Collections.ObjectModel.ObservableCollection<FriendsListObject>();
        public static System.Collections.ObjectModel.ObservableCollection<FriendsListObject> RequestReceivedFriendsList = new System.Collections.ObjectModel.ObservableCollection<FriendsListObject>();
        public static System.Collections.ObjectModel.ObservableCollection<FriendsListObject> RequestSentFriendsList = new System.Collections.ObjectModel.ObservableCollection<FriendsListObject>();
        public static System.Collections.ObjectModel.ObservableCollection<FriendsListObject> BlockedUsersList = new System.Collections.ObjectModel.ObservableCollection<FriendsListObject>();

        public void InitalizeFriendsList()
        {
            // Resolved on every call, even when the lists are already loaded.
            IEventAggregator _eventAggregator = CommonServiceLocator.ServiceLocator.Current.GetInstance<IEventAggregator>();

            if (!IsInitialLoaded)
            {
                // These five lists are swapped for fresh empty collections before filling, so the
                // loop below starts from zero entries in each of them.
                OnlineFriendsList = new System.Collections.ObjectModel.ObservableCollection<FriendsListObject>();
                OfflineFriendsList = new System.Collections.ObjectModel.ObservableCollection<FriendsListObject>();
                RequestSentFriendsList = new System.Collections.ObjectModel.ObservableCollection<FriendsListObject>();
                RequestReceivedFriendsList = new System.Collections.ObjectModel.ObservableCollection<FriendsListObject>();
                BlockedUsersList = new System.Collections.ObjectModel.ObservableCollection<FriendsListObject>();

                // Four image names; the random index below is always within 0 to 3 and so always
                // in range.
                List<string> AvatarImageNames = new List<string>() { "scifi_robot-5_160x160.png", "simple_hamburger-1_160x160.png", "simple_pattern_square-1_160x160.png", "simple_pixel_diamond-1_160x160.png" };

                // Five passes, i from 0 to 4, each producing one entry for each of the online,
                // offline, received and sent lists.
                for (int i = 0; i < 5; i++)
                {
                    Random rng = new Random();
                    // Random.Next returns a non-negative int, so the remainder by 4 is 0 to 3; for
                    // example 10 % 4 is 2, picking the third image name.
                    int randomNumber = rng.Next() % 4;
                    string status;
                    // Picks the sample status by pass: 0 Online, 1 PlayingGame, 2 Away, 3
                    // InOasisParty; pass 4 falls to the default and is Online again.
                    switch (i)
                    {
                        case 0:
                            status = "Online";
                            break;
                        case 1:
                            status = "PlayingGame";
                            break;
                        case 2:
                            status = "Away";
                            break;
                        case 3:
                            status = "InOasisParty";
                            break;
                        default:
                            status = "Online";
                            break;
                    }

                    var onlineFriendsListObject = new FriendsListObject("SampleGamer", status, "Valheiming it up", AvatarImageNames[randomNumber], "test1234", true);
                    // A new index is drawn before each of the next objects, so the four entries of
                    // one pass can show different avatars.
                    randomNumber = rng.Next() % 4;
                    // The constructor stored "SampleGamer"; this replaces it with a numbered
                    // handle, for example "SampleGamer3" on pass 3, and the same number goes on
                    // all four entries of that pass.
                    onlineFriendsListObject.GamerHandle = "SampleGamer" + i.ToString();
                    var offlineFriendsListObject = new FriendsListObject("SampleGamer", "Offline", "", AvatarImageNames[randomNumber], "test1234", true);
                    randomNumber = rng.Next() % 4;
                    offlineFriendsListObject.GamerHandle = "SampleGamer" + i.ToString();
                    // The positional flags here are isFriend false, isBlocked false, isReceived
                    // true, isSent false; the sent entry below swaps the last two.
                    var receivedFriendsListObject = new FriendsListObject("SampleGamer", "Offline", "", AvatarImageNames[randomNumber], "test1234", false, false, true, false);
                    randomNumber = rng.Next() % 4;
                    receivedFriendsListObject.GamerHandle = "SampleGamer" + i.ToString();
                    var sentFriendsListObject = new FriendsListObject("SampleGamer", "Offline", "", AvatarImageNames[randomNumber], "test1234", false, false, false, true);
                    sentFriendsListObject.GamerHandle = "SampleGamer" + i.ToString();

                    OnlineFriendsList.Add(onlineFriendsListObject);
                    OfflineFriendsList.Add(offlineFriendsListObject);
                    // The main list takes both the online and the offline entry, so one full run
                    // adds ten entries to it.
                    MainFriendList.Add(onlineFriendsListObject);
                    MainFriendList.Add(offlineFriendsListObject);
                    RequestReceivedFriendsList.Add(receivedFriendsListObject);
                    RequestSentFriendsList.Add(sentFriendsListObject);
                    // The same instance as in the online and main lists is added here, so a change
                    // to that entry's properties shows in all three lists.
                    BlockedUsersList.Add(onlineFriendsListObject);
                 }
                // Publishes the fixed value 9 to subscribers of the request-count event,
                // independent of how many entries were just added.
                _eventAggregator.GetEvent<FriendsListRequestCountChange>().Publish(9);
                // Set only after the fill and the publish, so an exception above leaves the flag
                // false and the next call runs the fill again.
                IsInitialLoaded = true;
            }
        }


        public bool GetIsInitialLoaded()
        {
            return IsInitialLoaded;
        }

        /// <summary>
        /// Returns the current static collection reference; see the note on replacement during
        /// initialization.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<FriendsListObject> getListOfSentGamerHandles()
        {
            return RequestSentFriendsList;
        }

        public System.Collections.ObjectModel.ObservableCollection<FriendsListObject> getListOfReceivedGamerHandles()
        {
            return RequestReceivedFriendsList;
        }
        public System.Collections.ObjectModel.ObservableCollection<FriendsListObject> getListOfFriends()
        {
            return MainFriendList;
        }

        public System.Collections.ObjectModel.ObservableCollection<FriendsListObject> getListOfOnlineFriends()
        {
            return OnlineFriendsList;
        }

        public System.Collections.ObjectModel.ObservableCollection<FriendsListObject> getListOfOfflineFriends()
        {
            return OfflineFriendsList;
        }

        public System.Collections.ObjectModel.ObservableCollection<FriendsListObject> getListOfBlockedUsers()
        {
            return BlockedUsersList;
        }

        /// <summary>
        /// Friends list object used to represent friends/blocked users/gamer handles within the friends list.
        /// </summary>
        public class FriendsListObject
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="FriendsListObject"/> class.
            /// </summary>
            /// <param name="gamerHandle"> The gamer handle.</param>
            /// <param name="status">Their current online status.</param>
            /// <param name="currentGame">The current game they are playing.</param>
            /// <param name="avatarImageName">the Avatar image that will be used.</param>
            /// <param name="userId">Their UserID</param>
            /// <param name="isFriend">Whether the entry is a friend.</param>
            /// <param name="isBlocked">Whether the entry is blocked.</param>
            /// <param name="isReceived">Whether the entry is a received gamer handle request.</param>
            /// <param name="isSent">Whether the entry is a send gamer handle request.</param>
            public FriendsListObject(string gamerHandle, string status, string currentGame, string avatarImageName, string userId, bool isFriend, bool isBlocked = false, bool isReceived = false, bool isSent = false)
            {
                // Properties other than Status are copied straight from the arguments with no
                // checks, so null strings are stored as null.
                GamerHandle = gamerHandle;
                CurrentGame = currentGame;
                AvatarImageName = avatarImageName;
                UserId = userId;
                IsFriend = isFriend;
                IsBlocked = isBlocked;
                IsReceivedRequest = isReceived;
                IsSentRequest = isSent;
                // The string switch compares exactly and case-sensitively; "online", an unknown
                // word or a null status all land in the default and become NotAFriend.
                switch (status)
                {
                    case "Online":
                        Status = FriendsListStatusEnum.Online;
                        break;
                    case "PlayingGame":
                        Status = FriendsListStatusEnum.PlayingGame;
                        break;
                    case "InOasisParty":
                        Status = FriendsListStatusEnum.InOasisParty;
                        break;
                    case "Away":
                        Status = FriendsListStatusEnum.Away;
                        break;
                    case "Offline":
                        Status = FriendsListStatusEnum.Offline;
                        break;
                    case "NotAFriend":
                        Status = FriendsListStatusEnum.NotAFriend;
                        break;
                    default:
                        Status = FriendsListStatusEnum.NotAFriend;
                        break;
                }

            }

            /// <summary>
            /// Gets or sets the gamer handle.
            /// </summary>
            public string GamerHandle { get; set; }

            /// <summary>
            /// Gets or sets the current online status.
            /// </summary>
            public FriendsListStatusEnum Status { get; set; }

            /// <summary>
            /// Gets or sets the current game.
            /// </summary>
            public string CurrentGame { get; set; }

            /// <summary>
            /// Gets or sets the Avatar image name.
            /// </summary>
            public string AvatarImageName { get; set; }

            /// <summary>
            /// Gets or sets the User's Id for the avatar image.
            /// </summary>
            public string UserId { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether they are a friend.
            /// </summary>
            public bool IsFriend { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether they are a blocked user.
            /// </summary>
            public bool IsBlocked { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether they are a received request.
            /// </summary>
            public bool IsReceivedRequest { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether they are a sent request.
            /// </summary>
            public bool IsSentRequest { get; set; }
        }
    }
}
