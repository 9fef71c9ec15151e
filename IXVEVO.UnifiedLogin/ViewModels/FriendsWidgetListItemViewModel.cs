/*
 * Backs one row of the friends widget list. The constructor turns a FriendsListObject and the list
 * it is shown in into automation ids, the avatar, the status text and styling, and the visibility
 * of the accept, remove, status, secondary-button and overflow-menu parts. After that, mouse
 * enter, leave and press commands from the view swap images, brushes, opacities and visibilities,
 * and some presses send a friend analytics event through a CommonStore. Hover handling and the
 * overflow menu share the static IsOpenContextMenu flag: pressing the overflow menu sets it, and
 * while it is set the leave handlers return early so the row stays highlighted. Because the flag
 * is static, every row shares it, and constructing any row clears it.
 */
using Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK;
using IXVEVO.UnifiedLogin.Properties;
using IXVEVO.UnifiedLogin.Utilities;
using Microsoft.Practices.EnterpriseLibrary.SemanticLogging;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using static Ixvevo.Omen.SDKs.OmenGaAnalyticsSDK.AnalyticsLibraryEnums;
using static IXVEVO.UnifiedLogin.Utilities.FriendsWidgetHelper;

namespace IXVEVO.UnifiedLogin.ViewModels
{
    /// <summary>
    /// view model for a specific list item
    /// </summary>
    public class FriendsWidgetListItemViewModel : BindableBase
    {
        #region Fields

        /// <summary>
        /// The list the row was built for. The command handlers branch on its current value, but
        /// the constructor's one-time visibility setup is not redone if it changes later.
        /// </summary>
        private FriendsWidgetDropDownEnums _listType;
        /// <summary>
        /// Collapsed until the pointer enters the secondary button, then Visible until it leaves.
        /// </summary>
        private Visibility _showSecondaryButtonHoverText;
        /// <summary>
        /// Starts as a gradient from fully transparent 3C3C3C gray (alpha 00) to the same gray
        /// fully opaque (alpha FF). The hover background uses that gray, so the button row fades
        /// into the highlighted row.
        /// </summary>
        private SolidColorBrush _buttonRowStartGradientColor = (SolidColorBrush) new BrushConverter().ConvertFrom("#003C3C3C");
        private SolidColorBrush _buttonRowEndGradientColor = (SolidColorBrush) new BrushConverter().ConvertFrom("#FF3c3c3c");
        /// <summary>
        /// Starts Collapsed and is toggled only by the add-friend enter and leave commands.
        /// </summary>
        private Visibility _isAcceptOnMouseOver;
        private Visibility _statusInfoVisibility;
        private Visibility _secondaryButtonVisibility;
        private Visibility _overflowMenuVisibility;
        private Visibility _removeFriendMenuItemVisibility;
        /// <summary>
        /// Full opacity by default. Only an Offline status in HandleSetUserStatus lowers it, to
        /// 0.5, and nothing here raises it again.
        /// </summary>
        private double _rowOpacity = 1;
        /// <summary>
        /// The button images are static, so they are loaded once for the type and every row shares
        /// the same ImageSource instances.
        /// </summary>
        private static readonly ImageSource CancelRequestDefaultImageSource =
            new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/friends-widget-icon-close-default.png"));
        private static readonly ImageSource CancelRequestHoverImageSource =
            new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/friends-widget-icon-close-hover.png"));
        private static readonly ImageSource CancelRequestPressedImageSource =
            new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/friends-widget-icon-close-pressed.png"));
        private static readonly ImageSource OverflowMenuDefaultImageSource =
            new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/friends-widget-overflow-menu-default.png"));
        private static readonly ImageSource OverflowMenuHoverImageSource =
            new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/friends-widget-overflow-menu-hover.png"));
        private static readonly ImageSource OverflowMenuPressedImageSource =
            new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/friends-widget-overflow-menu-pressed.png"));
        private static readonly ImageSource StartOasisPartyDefaultImageSource =
            new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/icon-start-oasis-party.png"));
        private static readonly ImageSource AddFriendDefaultImageSource =
            new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/friends-widget-add-friend.png"));
        /// <summary>
        /// Default avatar. The constructor replaces it only when a cached file for the friend's
        /// avatar name exists.
        /// </summary>
        private ImageSource _avatarImageSource =
            new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/img-avatar-default-medium.png"));
        /// <summary>
        /// Each row gets its own CommonStore, and the command handlers use only its
        /// AnalyticsTrackEvent to record friend clicks.
        /// </summary>
        private readonly CommonStore _store = new CommonStore();
        private ImageSource _addFriendImageSource = AddFriendDefaultImageSource;
        private string _avatarName;
        private string _gamerHandle;
        private string _statusInfoText;
        /// <summary>
        /// Chosen per list type in the constructor: the remove text for Sent and Received, the
        /// start-party text for MyFriends and FriendsSearch, and the add-friend text for
        /// EveryoneOnOmen. Offline and Blocked rows leave it null.
        /// </summary>
        private string _secondaryButtonHoverText;
        private string _overflowMenuRemoveFriendAutoId;
        private string _overflowMenuReportAutoId;
        private string _overflowMenuBlockAutoId;
        private string _secondaryButtonHoverTextAutoId;
        private string _friendsAcceptAutoId;
        private string _avatarImageAutoId;
        private string _userStatusAutoId;
        private string _gamerHandleAutoId;
        private string _statusInfoTextAutoId;
        private string _cancelAutoId;
        private string _addFriendImageAutoId;
        private string _secondaryButtonImageAutoId;
        private string _overflowMenuImageAutoId;
        /// <summary>
        /// A fixed folder under the current user's local application data folder. The constructor
        /// only checks for avatar files here by name and never writes to it.
        /// </summary>
        private static readonly string AppCacheDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HPOmenServices", "AvatarImageCache");
        /// <summary>
        /// Transparent when idle, and 3C3C3C gray while the pointer is over any row that is not
        /// Blocked.
        /// </summary>
        private SolidColorBrush _backgroundColor;
        private SolidColorBrush _statusInfoTextColor;
        private SolidColorBrush _secondaryButtonBackgroundColor;
        private double _buttonRowGradientOpacity;
        /// <summary>
        /// Stays null for Sent, Offline and Blocked rows, which never set it. Received rows move
        /// between the default, hover and pressed cancel images.
        /// </summary>
        private ImageSource _secondaryButtonImageSource;
        /// <summary>
        /// Cycles between the default, hover and pressed overflow images. The pressed image stays
        /// while the context menu flag is set, because the leave handler returns early.
        /// </summary>
        private ImageSource _overflowMenuImageSource;
        /// <summary>
        /// Set to 1 for Sent and Received rows and to 0 for Offline, MyFriends, FriendsSearch and
        /// Blocked rows. EveryoneOnOmen rows keep the default 0.
        /// </summary>
        private double _textRowOpacityGraident;
        /// <summary>
        /// Set only by HandleSetUserStatus, so it stays null for list types that never call it and
        /// for statuses that match no case.
        /// </summary>
        private ImageSource _statusImageSource;
        /// <summary>
        /// Copied from the list object at construction and read only there, to pick the status text
        /// and styling.
        /// </summary>
        private FriendsListStatusEnum _currentStatus;
        private FontFamily _statusFontFamily;
        #endregion

        #region Commands
        /// <summary>
        /// The command that blocks a friend
        /// </summary>
        public DelegateCommand BlockFriendCommand { get; set; }
        /// <summary>
        /// The command that removes a friend
        /// </summary>
        public DelegateCommand RemoveFriendCommand { get; set; }
        /// <summary>
        /// The command that is used when the mouse enters the Secondary Button area
        /// </summary>
        public DelegateCommand EnterSecondaryButtonCommand { get; set; }
        /// <summary>
        /// The command that is executed when the mouse leaves the Secondary Button area
        /// </summary>
        public DelegateCommand LeaveSecondaryButtonCommand { get; set; }
        /// <summary>
        /// The command that is executed when the Secondary Button area is pressed
        /// </summary>
        public DelegateCommand PressedSecondaryButtonCommand { get; set; }
        /// <summary>
        /// The command that is executed when the mouse enters the Add Friend button
        /// </summary>
        public DelegateCommand EnterAddFriendCommand { get; set; }
        /// <summary>
        /// The command that is used when the mouse leaves the Add Friend button
        /// </summary>
        public DelegateCommand LeaveAddFriendCommand { get; set; }
        /// <summary>
        /// The command that is executed when the Add Friend button is pressed
        /// </summary>
        public DelegateCommand PressAddFriendCommand { get; set; }
        /// <summary>
        /// The command that is executed when the mouse enters the Overflow Menu area
        /// </summary>
        public DelegateCommand EnterOverflowMenuCommand { get; set; }
        /// <summary>
        /// The command that is executed when the mouse leaves the Overflow Menu area
        /// </summary>
        public DelegateCommand LeaveOverflowMenuCommand { get; set; }
        /// <summary>
        /// The command that is executed when the Overflow Menu area is pressed
        /// </summary>
        public DelegateCommand PressedOverflowMenuCommand { get; set; }
        /// <summary>
        /// The command that is executed when the mouse leaves the list item
        /// </summary>
        public DelegateCommand BackgroundColorChangeLostFocusCommand { get; set; }
        /// <summary>
        /// The command that is executed when the mouse enters the list item
        /// </summary>
        public DelegateCommand BackgroundColorChangeGainFocusCommand { get; set; }
        #endregion

        #region Properties
        /// <summary>
        /// The Avtomation Id for the remove friend menu
        /// </summary>
        public string OverflowMenuRemoveFriendAutoId
        {
            get
            {
                return _overflowMenuRemoveFriendAutoId;
            }
            set
            {
                // Like most setters here, this uses Prism's SetProperty, which stores the value
                // and raises PropertyChanged only when it differs from the stored one.
                SetProperty(ref _overflowMenuRemoveFriendAutoId, value);
            }
        }
        /// <summary>
        /// The Avtomation Id for the report menu
        /// </summary>
        public string OverflowMenuReportAutoId
        {
            get
            {
                return _overflowMenuReportAutoId;
            }
            set
            {
                SetProperty(ref _overflowMenuReportAutoId, value);
            }
        }
        /// <summary>
        /// The Avtomation Id for the block menu
        /// </summary>
        public string OverflowMenuBlockAutoId
        {
            get
            {
                return _overflowMenuBlockAutoId;
            }
            set
            {
                SetProperty(ref _overflowMenuBlockAutoId, value);
            }
        }
        /// <summary>
        /// The Avtomation Id for the Secondary Button text
        /// </summary>
        public string SecondaryButtonHoverTextAutoId
        {
            get
            {
                return _secondaryButtonHoverTextAutoId;
            }
            set
            {
                SetProperty(ref _secondaryButtonHoverTextAutoId, value);
            }
        }
        /// <summary>
        /// The Avtomation Id for the accept button (only on received list tab)
        /// </summary>
        public string FriendsAcceptAutoId
        {
            get
            {
                return _friendsAcceptAutoId;
            }
            set
            {
                SetProperty(ref _friendsAcceptAutoId, value);
            }
        }
        /// <summary>
        /// The Avatar Image Automation Id
        /// </summary>
        public string AvatarImageAutoId
        {
            get
            {
                return _avatarImageAutoId;
            }
            set
            {
                SetProperty(ref _avatarImageAutoId, value);
            }
        }
        /// <summary>
        /// The User Status Automation Id
        /// </summary>
        public string UserStatusAutoId
        {
            get
            {
                return _userStatusAutoId;
            }
            set
            {
                SetProperty(ref _userStatusAutoId, value);
            }
        }
        /// <summary>
        /// The Gamer Handle Automation Id
        /// </summary>
        public string GamerHandleAutoId
        {
            get
            {
                return _gamerHandleAutoId;
            }
            set
            {
                SetProperty(ref _gamerHandleAutoId, value);
            }
        }
        /// <summary>
        /// The User Status Text Automation Id
        /// </summary>
        public string StatusInfoTextAutoId
        {
            get
            {
                return _statusInfoTextAutoId;
            }
            set
            {
                SetProperty(ref _statusInfoTextAutoId, value);
            }
        }
        /// <summary>
        /// The Cancel Button Automation Id (only on received list tab)
        /// </summary>
        public string CancelAutoId
        {
            get
            {
                return _cancelAutoId;
            }
            set
            {
                SetProperty(ref _cancelAutoId, value);
            }
        }
        /// <summary>
        /// The friend Request Button Automation Id
        /// </summary>
        public string AddFriendImageAutoId
        {
            get
            {
                return _addFriendImageAutoId;
            }
            set
            {
                SetProperty(ref _addFriendImageAutoId, value);
            }
        }
        /// <summary>
        /// The Secondary Button Automation Id
        /// </summary>
        public string SecondaryButtonImageAutoId
        {
            get
            {
                return _secondaryButtonImageAutoId;
            }
            set
            {
                SetProperty(ref _secondaryButtonImageAutoId, value);
            }
        }
        /// <summary>
        /// The overflow Menu Automation Id
        /// </summary>
        public string OverflowMenuImageAutoId
        {
            get
            {
                return _overflowMenuImageAutoId;
            }
            set
            {
                SetProperty(ref _overflowMenuImageAutoId, value);
            }
        }
        /// <summary>
        /// A FontFamily for status text.
        /// </summary>
        public FontFamily StatusFontFamily
        {
            get
            {
                return _statusFontFamily;
            }
            set
            {
                SetProperty(ref _statusFontFamily, value);
            }
        }
        /// <summary>
        /// whether or not the context menu is open
        /// </summary>
        public static bool IsOpenContextMenu { get; set; }
        /// <summary>
        /// the proper opacity for the text row gradient when expanded
        /// </summary>
        public double TextRowOpacityGraident
        {
            get
            {
                return _textRowOpacityGraident;
            }
            set
            {
                SetProperty(ref _textRowOpacityGraident, value);
            }
        }
        /// <summary>
        /// the starting color for the gradient on the button row
        /// </summary>
        public SolidColorBrush ButtonRowStartGradientColor
        {
            get
            {
                return _buttonRowStartGradientColor;
            }
            set
            {
                SetProperty(ref _buttonRowStartGradientColor, value);
            }
        }
        /// <summary>
        /// the end color for the gradient on the button row
        /// </summary>
        public SolidColorBrush ButtonRowEndGradientColor
        {
            get
            {
                return _buttonRowEndGradientColor;
            }
            set
            {
                SetProperty(ref _buttonRowEndGradientColor, value);
            }
        }
        /// <summary>
        /// the proper opacity for the button row gradient when expanded
        /// </summary>
        public double ButtonRowGradientOpacity
        {
            get
            {
                return _buttonRowGradientOpacity;
            }
            set
            {
                // Set to 1 on hover and on an overflow-menu press for non-Offline rows, and back
                // to 0 when the pointer leaves. Offline rows never change it, so for them it stays
                // 0.
                SetProperty(ref _buttonRowGradientOpacity, value);
            }
        }
        /// <summary>
        /// the visibility for the remove friend context menu item
        /// </summary>
        public Visibility RemoveFriendMenuItemVisibility
        {
            get
            {
                return _removeFriendMenuItemVisibility;
            }
            set
            {
                SetProperty(ref _removeFriendMenuItemVisibility, value);
            }
        }
        /// <summary>
        /// the visibility for the overflow menu
        /// </summary>
        public Visibility OverflowMenuVisibility
        {
            get
            {
                return _overflowMenuVisibility;
            }
            set
            {
                SetProperty(ref _overflowMenuVisibility, value);
            }
        }
        /// <summary>
        /// the background color for the secondary button (different for user status and add friend)
        /// </summary>
        public SolidColorBrush SecondaryButtonBackgroundColor
        {
            get
            {
                return _secondaryButtonBackgroundColor;
            }
            set
            {
                SetProperty(ref _secondaryButtonBackgroundColor, value);
            }
        }
        /// <summary>
        /// the visibility for the secondary button menu item
        /// </summary>
        public Visibility SecondaryButtonVisibility
        {
            get
            {
                return _secondaryButtonVisibility;
            }
            set
            {
                SetProperty(ref _secondaryButtonVisibility, value);
            }
        }
        /// <summary>
        /// the hover text when the mouse enters the Secondary Button area
        /// </summary>
        public string SecondaryButtonHoverText
        {
            get
            {
                return _secondaryButtonHoverText;
            }
            set
            {
                SetProperty(ref _secondaryButtonHoverText, value);
            }
        }
        /// <summary>
        /// the opacity of the entire element (used for offline)
        /// </summary>
        public double RowOpacity
        {
            get
            {
                return _rowOpacity;
            }
            set
            {
                SetProperty(ref _rowOpacity, value);
            }
        }
        /// <summary>
        /// the visibility of the element for the received list
        /// </summary>
        public Visibility ReceivedListVisibility { get; set; }
        /// <summary>
        /// the visibility of the element for the sent list
        /// </summary>
        public Visibility SentListVisibility { get; set; }
        /// <summary>
        /// the visibility of the gamer status text and the background image
        /// </summary>
        public Visibility StatusInfoVisibility
        {
            get
            {
                return _statusInfoVisibility;
            }
            set
            {
                SetProperty(ref _statusInfoVisibility, value);
            }
        }
        /// <summary>
        /// the accept friend button visibility for when the mouse is on it (only on received)
        /// </summary>
        public Visibility IsAcceptOnMouseOver
        {
            get
            {
                return _isAcceptOnMouseOver;
            }
            set
            {
                SetProperty(ref _isAcceptOnMouseOver, value);
            }
        }
        /// <summary>
        /// The thickness for the last item in the list
        /// </summary>
        public Thickness CheckIfLastItemForMargin { get; set; }
        /// <summary>
        /// the color for the status information text
        /// </summary>
        public SolidColorBrush StatusInfoTextColor
        {
            get
            {
                return _statusInfoTextColor;
            }
            set
            {
                SetProperty(ref _statusInfoTextColor, value);
            }
        }
        /// <summary>
        /// the background color for the list item
        /// </summary>
        public SolidColorBrush BackgroundColor
        {
            get
            {
                return _backgroundColor;
            }
            set
            {
                SetProperty(ref _backgroundColor, value);
            }
        }
        /// <summary>
        /// the visibility of the secondary button hover text
        /// </summary>
        public Visibility ShowSecondaryButtonHoverText
        {
            get
            {
                return _showSecondaryButtonHoverText;
            }
            set
            {
                SetProperty(ref _showSecondaryButtonHoverText, value);
            }
        }
        /// <summary>
        /// image for the gamer status
        /// </summary>
        public ImageSource StatusImageSource
        {
            get
            {
                return _statusImageSource;
            }
            set
            {
                SetProperty(ref _statusImageSource, value);
            }
        }
        /// <summary>
        /// image source for the avatar
        /// </summary>
        public ImageSource AvatarImageSource
        {
            get
            {
                return _avatarImageSource;
            }
            set
            {
                SetProperty(ref _avatarImageSource, value);
            }
        }
        /// <summary>
        /// image source for the add friend image
        /// </summary>
        public ImageSource AddFriendImageSource
        {
            get
            {
                return _addFriendImageSource;
            }
            set
            {
                SetProperty(ref _addFriendImageSource, value);
            }
        }
        /// <summary>
        /// image source for the secondary button
        /// </summary>
        public ImageSource SecondaryButtonImageSource
        {
            get
            {
                return _secondaryButtonImageSource;
            }
            set
            {
                SetProperty(ref _secondaryButtonImageSource, value);
            }
        }
        /// <summary>
        /// image source for the overflow  menu
        /// </summary>
        public ImageSource OverflowMenuImageSource
        {
            get
            {
                return _overflowMenuImageSource;
            }
            set
            {
                SetProperty(ref _overflowMenuImageSource, value);
            }
        }
        /// <summary>
        /// the user's Status text
        /// </summary>
        public string StatusInfoText
        {
            get
            {
                return _statusInfoText;
            }
            set
            {
                SetProperty(ref _statusInfoText, value);
            }
        }
        /// <summary>
        /// avatar image file name for the user
        /// </summary>
        public string AvatarName
        {
            get
            {
                return _avatarName;
            }
            set
            {
                SetProperty(ref _avatarName, value);
            }
        }
        /// <summary>
        /// the gamer's handle
        /// </summary>
        public string GamerHandle
        {
            get
            {
                return _gamerHandle;
            }
            set
            {
                SetProperty(ref _gamerHandle, value);
            }
        }
        /// <summary>
        /// the list this item belongs to
        /// </summary>
        public FriendsWidgetDropDownEnums ListType
        {
            get
            {
                return _listType;
            }
            set
            {
                // Changing the list type after construction changes how the command handlers
                // behave, but the visibility, text and image choices the constructor made for the
                // original type stay as they were.
                SetProperty(ref _listType, value);
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// constructor for for the list item view model
        /// </summary>
        public FriendsWidgetListItemViewModel(FriendsListObject listObject, FriendsWidgetDropDownEnums listType)
        {
            // Each automation id is the gamer handle followed by a fixed suffix; for example,
            // handle Ana gives AnaCancel. A null handle concatenates as empty and leaves just the
            // suffix, and two rows with the same handle get identical ids.
            OverflowMenuRemoveFriendAutoId = listObject.GamerHandle + "OverflowMenuRemoveFriend";
            OverflowMenuReportAutoId = listObject.GamerHandle + "OverflowMenuReport";
            OverflowMenuBlockAutoId = listObject.GamerHandle + "OverflowMenuBlock";
            SecondaryButtonHoverTextAutoId = listObject.GamerHandle + "SecondaryButtonHoverText";
            FriendsAcceptAutoId = listObject.GamerHandle + "FriendsAccept";
            AvatarImageAutoId = listObject.GamerHandle + "AvatarImage";
            UserStatusAutoId = listObject.GamerHandle + "UserStatus";
            GamerHandleAutoId = listObject.GamerHandle + "GamerHandle";
            StatusInfoTextAutoId = listObject.GamerHandle + "StatusInfoText";
            CancelAutoId = listObject.GamerHandle + "Cancel";
            AddFriendImageAutoId = listObject.GamerHandle + "AddFriendImage";
            SecondaryButtonImageAutoId = listObject.GamerHandle + "SecondaryButtonImage";
            OverflowMenuImageAutoId = listObject.GamerHandle + "OverflowMenuImage";

            //set default properties

            if (!string.IsNullOrEmpty(listObject.AvatarImageName))
            {
                //use already cached avatar image
                var filepath = Path.Combine(AppCacheDirectory, listObject.AvatarImageName);
                // If the file is missing, the field's default avatar stays in place; nothing is
                // downloaded or cached here.
                if (File.Exists(filepath)) AvatarImageSource = new BitmapImage(new Uri(filepath));
            }
            // IsOpenContextMenu is static, so building any row clears the flag for all rows.
            // Within this class, this is the only place that sets it back to false.
            IsOpenContextMenu = false;
            AvatarName = listObject.AvatarImageName;
            GamerHandle = listObject.GamerHandle;
            ListType = listType;
            // The raw status is kept so the branches below can pass it to HandleSetUserStatus.
            _currentStatus = listObject.Status;

            // Rows start unhighlighted, and the gain-focus command later swaps in the hover gray.
            BackgroundColor = new SolidColorBrush(Colors.Transparent);

            OverflowMenuImageSource = OverflowMenuDefaultImageSource;

            ShowSecondaryButtonHoverText = Visibility.Collapsed;

            IsAcceptOnMouseOver = Visibility.Collapsed;

            // Visible by default; among the branches below, only Received rows hide the
            // remove-friend menu item.
            RemoveFriendMenuItemVisibility = Visibility.Visible;

            //show Remove button
            if (ListType == FriendsWidgetDropDownEnums.Sent)
            {
                // Sent rows show only the sent-list controls: the status text, secondary button
                // and overflow menu are all hidden.
                SentListVisibility = Visibility.Visible;
                ReceivedListVisibility = Visibility.Collapsed;
                StatusInfoVisibility = Visibility.Collapsed;
                SecondaryButtonHoverText = Resources.FriendsRemove;
                SecondaryButtonVisibility = Visibility.Collapsed;
                OverflowMenuVisibility = Visibility.Collapsed;
                // Sets the same pair as the field defaults, transparent to opaque 3C3C3C.
                ButtonRowStartGradientColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#003C3C3C");
                ButtonRowEndGradientColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF3c3c3c");
                TextRowOpacityGraident = 1;
            }
            else if (ListType == FriendsWidgetDropDownEnums.Received)
            {
                ReceivedListVisibility = Visibility.Visible;
                SentListVisibility = Visibility.Collapsed;
                StatusInfoVisibility = Visibility.Collapsed;
                OverflowMenuVisibility = Visibility.Visible;
                SecondaryButtonVisibility = Visibility.Visible;
                SecondaryButtonHoverText = Resources.FriendsRemove;
                // Received rows start on the default cancel image, and the secondary button
                // commands move it through the hover and pressed images.
                SecondaryButtonImageSource = CancelRequestDefaultImageSource;
                RemoveFriendMenuItemVisibility = Visibility.Collapsed;
                SecondaryButtonBackgroundColor = new SolidColorBrush(Colors.Transparent);
                ButtonRowStartGradientColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#003C3C3C");
                ButtonRowEndGradientColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF3c3c3c");
                TextRowOpacityGraident = 1;
            }
            else if (ListType == FriendsWidgetDropDownEnums.Offline)
            {
                // Offline rows show the status text but keep the overflow menu and secondary
                // button hidden. The gain-focus command later reveals only the overflow menu for
                // them.
                ReceivedListVisibility = Visibility.Collapsed;
                SentListVisibility = Visibility.Collapsed;
                StatusInfoVisibility = Visibility.Visible;
                SecondaryButtonVisibility = Visibility.Collapsed;
                OverflowMenuVisibility = Visibility.Collapsed;
                // Passes whatever status the object reports. Only an Offline status dims the row;
                // any other status keeps full opacity even in this list.
                HandleSetUserStatus(_currentStatus);
                TextRowOpacityGraident = 0;
            }
            else if (ListType == FriendsWidgetDropDownEnums.MyFriends || ListType == FriendsWidgetDropDownEnums.FriendsSearch)
            {
                // MyFriends and FriendsSearch rows prepare the secondary button as the start-party
                // button but keep it and the overflow menu hidden. The gain-focus command shows
                // both on hover.
                ReceivedListVisibility = Visibility.Collapsed;
                SentListVisibility = Visibility.Collapsed;
                StatusInfoVisibility = Visibility.Visible;
                HandleSetUserStatus(_currentStatus);
                OverflowMenuVisibility = Visibility.Collapsed;
                SecondaryButtonVisibility = Visibility.Collapsed;
                // The same light gray background that EveryoneOnOmen rows use for their add-friend
                // button.
                SecondaryButtonBackgroundColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#d8d8d8");
                SecondaryButtonHoverText = Resources.FriendsStartOasisParty;
                SecondaryButtonImageSource = StartOasisPartyDefaultImageSource;
                TextRowOpacityGraident = 0;
            }
            else if (ListType == FriendsWidgetDropDownEnums.EveryoneOnOmen)
            {
                // StatusInfoVisibility and OverflowMenuVisibility are not set here, so they keep
                // the enum default, Visibility.Visible. TextRowOpacityGraident also stays 0.
                ReceivedListVisibility = Visibility.Collapsed;
                SentListVisibility = Visibility.Collapsed;
                SecondaryButtonVisibility = Visibility.Visible;
                SecondaryButtonBackgroundColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#d8d8d8");
                SecondaryButtonHoverText = Resources.FriendsAddFriendText;
                SecondaryButtonImageSource = AddFriendDefaultImageSource;
            }
            else if (ListType == FriendsWidgetDropDownEnums.Blocked)
            {
                // Blocked rows hide every optional control. The gain-focus command also skips
                // them, so they never get the hover highlight.
                ReceivedListVisibility = Visibility.Collapsed;
                SentListVisibility = Visibility.Collapsed;
                StatusInfoVisibility = Visibility.Collapsed;
                SecondaryButtonVisibility = Visibility.Collapsed;
                OverflowMenuVisibility = Visibility.Collapsed;
                TextRowOpacityGraident = 0;
            }

            // Setup Commands
            BlockFriendCommand = new DelegateCommand(BlockFriendCommandExecute);
            // Each command wraps one of the private handlers below with no CanExecute predicate,
            // so the command can always execute.
            RemoveFriendCommand = new DelegateCommand(RemoveFriendCommandExecute);
            EnterSecondaryButtonCommand = new DelegateCommand(EnterSecondaryButtonCommandExecute);
            LeaveSecondaryButtonCommand = new DelegateCommand(LeaveSecondaryButtonCommandExecute);
            PressedSecondaryButtonCommand = new DelegateCommand(PressedSecondaryButtonCommandExecute);
            LeaveAddFriendCommand = new DelegateCommand(LeaveAddFriendCommandExecute);
            EnterAddFriendCommand = new DelegateCommand(EnterAddFriendCommandExecute);
            PressAddFriendCommand = new DelegateCommand(PressAddFriendCommandExecute);
            EnterOverflowMenuCommand = new DelegateCommand(EnterOverflowMenuCommandExecute);
            LeaveOverflowMenuCommand = new DelegateCommand(LeaveOverflowMenuCommandExecute);
            PressedOverflowMenuCommand = new DelegateCommand(PressedOverflowMenuCommandExecute);
            BackgroundColorChangeLostFocusCommand = new DelegateCommand(BackgroundColorChangeLostFocusCommandExecute);
            BackgroundColorChangeGainFocusCommand = new DelegateCommand(BackgroundColorChangeGainFocusCommandExecute);
        }

        #endregion

        #region PrivateMethods

        /// <summary>
        ///use this to set the status for the statusInfoText
        /// </summary>
        /// <param name="newStatus">the status to change the text background color to </param>
        private void HandleSetUserStatus(FriendsListStatusEnum newStatus)
        {
            // Stays empty if newStatus matches none of the cases. In that case only the text is
            // cleared, and any earlier color, font and image stay as they were.
            var friendStatus = "";

            switch (newStatus)
            {
                // Each case sets the text, text color, font and status icon together. Each
                // assignment notifies only its own property, so the order within a case does not
                // affect the result.
                case FriendsListStatusEnum.PlayingGame:
                    friendStatus = "Valheiming it up";
                    // Uses the same available icon as Online, but with its own text color.
                    StatusInfoTextColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#fbb216");
                    // The font is looked up by key in the application resources; a missing key
                    // yields null rather than a font.
                    StatusFontFamily = (FontFamily)Application.Current.Resources["GothamBook"];
                    StatusImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/status-available.png"));
                    break;
                case FriendsListStatusEnum.Online:
                    friendStatus = Resources.FriendsStatusAvailable;
                    StatusInfoTextColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#d8d8d8");
                    StatusFontFamily = (FontFamily)Application.Current.Resources["GothamBook"];
                    StatusImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/status-available.png"));
                    break;
                case FriendsListStatusEnum.Away:
                    friendStatus = Resources.FriendsStatusAway;
                    StatusInfoTextColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#9b9b9b");
                    StatusImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/status-away.png"));
                    StatusFontFamily = (FontFamily)Application.Current.Resources["GothamBook"];
                    break;
                case FriendsListStatusEnum.InOasisParty:
                    friendStatus = Resources.FriendsStatusInOasisParty;
                    StatusInfoTextColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#ee8ab9");
                    StatusImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/status-oasis-party.png"));
                    StatusFontFamily = (FontFamily)Application.Current.Resources["GothamBook"];
                    break;
                case FriendsListStatusEnum.Offline:
                    friendStatus = Resources.FriendsStatusOffline;
                    // Offline is the only status that changes the row opacity, halving it from the
                    // default 1 to 0.5.
                    RowOpacity = 0.5;
                    StatusInfoTextColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#d8d8d8");
                    StatusImageSource = new BitmapImage(new Uri("pack://application:,,,/IXVEVO.UnifiedLogin;component/Images/status-offline.png"));
                    // Offline is also the only status shown in the italic font.
                    StatusFontFamily = (FontFamily)Application.Current.Resources["GothamBookItalic"];
                    break;
            }
            // Assigned after the switch, so every path, including an unmatched status, sets the
            // text.
            StatusInfoText = friendStatus;
        }

        /// <summary>
        /// Highlights the row when the pointer enters; Blocked rows are skipped entirely.
        /// </summary>
        private void BackgroundColorChangeGainFocusCommandExecute()
        {
            if (ListType != FriendsWidgetDropDownEnums.Blocked)
            {
                BackgroundColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#3c3c3c");
                // Puts the overflow icon back to its default image unless the context menu is
                // open.
                LeaveOverflowMenuCommandExecute();
                if (ListType != FriendsWidgetDropDownEnums.Offline)
                {
                    // Non-Offline rows fade in the button row. Offline rows instead reveal the
                    // overflow menu, because their button row opacity is never raised.
                    ButtonRowGradientOpacity = 1;
                }
                else
                {
                    OverflowMenuVisibility = Visibility.Visible;
                }
                if (ListType == FriendsWidgetDropDownEnums.MyFriends || ListType == FriendsWidgetDropDownEnums.FriendsSearch)
                {
                    // Only MyFriends and FriendsSearch rows set the 3C3C3C gradient pair here.
                    // Other rows keep the pair last set, which after a lost focus is the 121212
                    // pair.
                    ButtonRowStartGradientColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#003C3C3C");
                    ButtonRowEndGradientColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF3c3c3c");
                    OverflowMenuVisibility = Visibility.Visible;
                    SecondaryButtonVisibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Undoes the hover highlight when the pointer leaves, except while the context menu is
        /// open. Unlike the gain handler, it also runs for Blocked rows.
        /// </summary>
        private void BackgroundColorChangeLostFocusCommandExecute()
        {
            // Returning here keeps the row highlighted and its menu showing while the shared
            // context menu flag is set.
            if (IsOpenContextMenu) return;
            BackgroundColor = new SolidColorBrush(Colors.Transparent);
            if (ListType != FriendsWidgetDropDownEnums.Offline)
            {
                // Fades the button row out again for non-Offline rows.
                ButtonRowGradientOpacity = 0;
            }
            else
            {
                // Offline rows hide the overflow menu they showed on hover.
                OverflowMenuVisibility = Visibility.Collapsed;
            }
            if (ListType == FriendsWidgetDropDownEnums.MyFriends || ListType == FriendsWidgetDropDownEnums.FriendsSearch)
            {
                // MyFriends and FriendsSearch rows hide the buttons they revealed on hover.
                OverflowMenuVisibility = Visibility.Collapsed;
                SecondaryButtonVisibility = Visibility.Collapsed;
            }
            // Both ends switch to the 121212 gray pair, transparent to opaque, for every list type
            // that gets this far.
            ButtonRowStartGradientColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#00121212");
            ButtonRowEndGradientColor = (SolidColorBrush)new BrushConverter().ConvertFrom("#FF121212");
        }

        /// <summary>
        /// Only records a block click through analytics; this class does not perform the block
        /// itself.
        /// </summary>
        private void BlockFriendCommandExecute()
        {
            _store.AnalyticsTrackEvent.FriendEvent(EventActionNames.BlockFriendClick);
        }

        /// <summary>
        /// Only records a remove click, in the same way as the block command.
        /// </summary>
        private void RemoveFriendCommandExecute()
        {
            _store.AnalyticsTrackEvent.FriendEvent(EventActionNames.RemoveFriendClick);
        }

        /// <summary>
        /// Shows the hover caption for every list type; only Received rows also swap the cancel
        /// icon to its hover image.
        /// </summary>
        private void EnterSecondaryButtonCommandExecute()
        {
            ShowSecondaryButtonHoverText = Visibility.Visible;
            if (ListType == FriendsWidgetDropDownEnums.Received)
            {
                SecondaryButtonImageSource = CancelRequestHoverImageSource;
            }
        }

        /// <summary>
        /// Hides the caption, and for Received rows restores the default cancel image, which also
        /// replaces a pressed image.
        /// </summary>
        private void LeaveSecondaryButtonCommandExecute()
        {
            ShowSecondaryButtonHoverText = Visibility.Collapsed;
            if (ListType == FriendsWidgetDropDownEnums.Received)
            {
                SecondaryButtonImageSource = CancelRequestDefaultImageSource;
            }
        }

        /// <summary>
        /// Shows the accept hover state and changes nothing else.
        /// </summary>
        private void EnterAddFriendCommandExecute()
        {
            IsAcceptOnMouseOver = Visibility.Visible;
        }

        /// <summary>
        /// Collapses the accept hover state when the pointer leaves.
        /// </summary>
        private void LeaveAddFriendCommandExecute()
        {
            IsAcceptOnMouseOver = Visibility.Collapsed;
        }

        /// <summary>
        /// Records an accept click only for Received rows; for other list types, pressing does
        /// nothing here.
        /// </summary>
        private void PressAddFriendCommandExecute()
        {
            if (ListType == FriendsWidgetDropDownEnums.Received)
            {
                _store.AnalyticsTrackEvent.FriendEvent(EventActionNames.AcceptFriendClick);
            }
        }

        /// <summary>
        /// Received rows record a decline and show the pressed cancel image until the pointer
        /// leaves the button. EveryoneOnOmen rows record a friend request, and other list types do
        /// nothing.
        /// </summary>
        private void PressedSecondaryButtonCommandExecute()
        {
            if (ListType == FriendsWidgetDropDownEnums.Received)
            {
                _store.AnalyticsTrackEvent.FriendEvent(EventActionNames.DeclineFriendClick);
                SecondaryButtonImageSource = CancelRequestPressedImageSource;
            }
            else if (ListType == FriendsWidgetDropDownEnums.EveryoneOnOmen)
            {
                _store.AnalyticsTrackEvent.FriendEvent(EventActionNames.SendFriendRequestClick);
            }
        }

        /// <summary>
        /// Switches the overflow icon to its hover image without checking the context menu flag.
        /// </summary>
        private void EnterOverflowMenuCommandExecute()
        {
            OverflowMenuImageSource = OverflowMenuHoverImageSource;
        }

        /// <summary>
        /// While the context menu is open, the pressed image is kept, so the icon does not revert
        /// when the pointer leaves.
        /// </summary>
        private void LeaveOverflowMenuCommandExecute()
        {
            if (IsOpenContextMenu) return;
            OverflowMenuImageSource = OverflowMenuDefaultImageSource;
        }

        /// <summary>
        /// The Execute command for pressing the Overflow Menu button
        /// </summary>
        public void PressedOverflowMenuCommandExecute()
        {
            // Public, so it can be called directly as well as through PressedOverflowMenuCommand.
            // Non-Offline rows keep the button row visible while the menu is open.
            if (ListType != FriendsWidgetDropDownEnums.Offline)
            {
                ButtonRowGradientOpacity = 1;
            }
            // Sets the static flag for every row. From then on, the leave handlers of all rows
            // return early until a row is constructed or the flag's public setter clears it.
            IsOpenContextMenu = true;
            OverflowMenuImageSource = OverflowMenuPressedImageSource;
        }
        #endregion
    }
}
