namespace IXVEVO.UnifiedLogin.Utilities
{
    using System;
    using IXVEVO.UnifiedLogin.OAuth;

    /// <summary>
    /// Account Information Data structure for card
    /// </summary>
    public class AccountInfo
    {
        /// <summary>
        /// Plain data holder: setters store values as given, with no validation and no change
        /// notification, so bound UI does not refresh on a set.
        /// </summary>
        private string _token;
        private string _refreshToken;
        private string _userId;
        private string _userName;
        private string _firstName;
        private string _lastName;
        private string _gamerHandle;
        /// <summary>
        /// The update count is kept as text and is never parsed in this class.
        /// </summary>
        private string _gamerHandleCount;
        /// <summary>
        /// Per the constructor docs, AvatarId holds the image's uri path and AvatarName only its
        /// name.
        /// </summary>
        private string _avatarId;
        private string _avatarName;
        private string _identityProvider;

        /// <summary>
        /// Gets or sets token for current sign in.
        /// </summary>
        public string Token
        {
            get
            {
                return this._token;
            }

            set
            {
                this._token = value;
            }
        }

        /// <summary>
        /// Gets or sets the refresh token for the current session. Will be empty if not remembered.
        /// </summary>
        public string RefreshToken
        {
            get
            {
                return this._refreshToken;
            }
            set
            {
                this._refreshToken = value;
            }
        }

        /// <summary>
        /// Gets or sets the users UUID
        /// </summary>
        public string UserId
        {
            get
            {
                return this._userId;
            }

            set
            {
                this._userId = value;
            }
        }

        /// <summary>
        /// Gets or sets the Username.
        /// </summary>
        public string UserName
        {
            get
            {
                return this._userName;
            }

            set
            {
                this._userName = value;
            }
        }

        /// <summary>
        /// Gets or sets the User's first name.
        /// </summary>
        public string FirstName
        {
            get
            {
                return this._firstName;
            }

            set
            {
                this._firstName = value;
            }
        }

        /// <summary>
        /// Gets or sets the user's last name
        /// </summary>
        public string LastName
        {
            get
            {
                return this._lastName;
            }

            set
            {
                this._lastName = value;
            }
        }

        /// <summary>
        /// Gets or sets the user's gamer handle
        /// </summary>
        public string GamerHandle
        {
            get
            {
                return this._gamerHandle;
            }

            set
            {
                this._gamerHandle = value;
            }
        }

        /// <summary>
        /// Gets or sets the users number of gamer handle updates.
        /// </summary>
        public string GamerHandleCount
        {
            get
            {
                return this._gamerHandleCount;
            }
            set
            {
                this._gamerHandleCount = value;
            }
        }

        /// <summary>
        /// Gets or sets the users avatar id
        /// </summary>
        public string AvatarId
        {
            get
            {
                return this._avatarId;
            }
            set
            {
                this._avatarId = value;
            }
        }

        /// <summary>
        /// Gets or sets the user's avatar Name.
        /// </summary>
        public string AvatarName
        {
            get
            {
                return this._avatarName;
            }

            set
            {
                this._avatarName = value;
            }
        }

        /// <summary>
        /// Gets or sets the identity provider used to sign in.
        /// </summary>
        public string IdentityProvider
        {
            get
            {
                return this._identityProvider;
            }

            set
            {
                this._identityProvider = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IXVEVO.UnifiedLogin.Utilities.AccountInfo" /> class.
        /// </summary>
        /// <param name="token">Token for current sign in.</param>
        /// <param name="refreshToken">Refresh token for remembered sessions.</param>
        /// <param name="userID">The users UUID</param>
        /// <param name="username">The Username.</param>
        /// <param name="firstName">The first name of the user.</param>
        /// <param name="lastName">The last name of the user.</param>
        /// <param name="gamerHandle">The gamer handle for the user.</param>
        /// <param name="gamerHandleCount">The number of times the user has changed their gamer handle.</param>
        /// <param name="avatarId">The uri path for the avatar iamge.</param>
        /// <param name="avatarName">The name of the avatar image.</param>
        /// <param name="identityProvider">the system that authenticated the token.</param>
        public AccountInfo(string token, string refreshToken, string userID, string username, string firstName, string lastName, string gamerHandle, string gamerHandleCount, string avatarId, string avatarName, string identityProvider)
        {
            // Arguments are stored unchanged; null stays null and nothing is trimmed or checked.
            this._token = token;
            this._refreshToken = refreshToken;
            this._userId = userID;
            this._userName = username;
            this._firstName = firstName;
            this._lastName = lastName;
            this._gamerHandle = gamerHandle;
            this._gamerHandleCount = gamerHandleCount;
            this._avatarId = avatarId;
            this._avatarName = avatarName;
            this._identityProvider = identityProvider;
        }

        /// <summary>
        /// Gets a value indicating whether returns true if a user has a userID returned.
        /// </summary>
        public bool IsAuthenticated
        {
            // Computed on every read from UserId alone; Token is not consulted.
            get
            {
                // Null or empty UserId means not signed in, even when a token is present. Any
                // non-empty id, including whitespace, counts as signed in.
                return !String.IsNullOrEmpty(this.UserId);
            }
        }
    }
}
