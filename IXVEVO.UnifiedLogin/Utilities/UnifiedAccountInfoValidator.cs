namespace IXVEVO.UnifiedLogin.Utilities
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Validator class for use with BaseViewModel.
    /// <seealso cref="https://docs.microsoft.com/en-us/dotnet/framework/wpf/data/how-to-implement-binding-validation"/>
    /// </summary>
    public sealed class UnifiedAccountInfoValidator
    {
        /// <summary>
        /// One shared instance, so the backend error set by one caller is seen by all.
        /// </summary>
        private static readonly UnifiedAccountInfoValidator instance = new UnifiedAccountInfoValidator();

        /// <summary>
        /// Integer representing the gamerhande max length.
        /// </summary>
        public readonly int gamerHandlelengthValidMaxLength = 20;        /// <summary>
        /// Stores the backend error for the gamerHandle field.
        /// </summary>
        private string _gamerHandleBackendError;

        /// <summary>
        /// Gets or sets the current backend reported error for the gamerHandle field.
        /// </summary>
        public string GamerHandlerBackendError
        {
            get
            {
                return this._gamerHandleBackendError;
            }

            set
            {
                this._gamerHandleBackendError = value;
            }
        }

        /// <summary>
        /// Checks for all invalid condition of the fields in UnifiedAccountInfoFields for unified onboarding.
        /// </summary>
        /// <param name="field">Enum member for array of fieldsA-Z</param>
        /// <param name="value">String being provided for that field</param>
        /// <returns>
        /// A list of Errors.
        /// </returns>
        public string CheckFieldsValueIsValid(UnifiedAccountInfoFields field, string value)
        {
            // Null is invalid for every field and is checked before the field itself.
            if (value == null)
            {
                return "InvalidEntry";
            }

            if (field == UnifiedAccountInfoFields.GamerHandle)
            {
                // Up to 20 characters pass and 21 fail. Length counts UTF-16 code units, so some
                // symbols count as two.
                if (value.Length > this.gamerHandlelengthValidMaxLength)
                {
                    // include max length 20 message.
                    return Properties.Resources.ErrorMessage_Max_Length;
                }

                // Length is checked first, so an over-long value reports the length error even
                // while a backend error is stored. A stored backend error is returned for every
                // value until it is cleared.
                if (this.GamerHandlerBackendError != null && this.GamerHandlerBackendError.Length > 0)
                {
                    return this.GamerHandlerBackendError;
                }

                // An empty string means valid.
                return string.Empty;
            }

            // Only GamerHandle is validated; every other field is logged and reported invalid.
            UNIFIEDEventSource.Log.Error("CheckFieldsValueIsValid: Invalid field:InvalidEntry");
            return "InvalidEntry";
        }

        /// <summary>
        /// Gets the singleton instance of the class.
        /// </summary>
        public static UnifiedAccountInfoValidator Instance => instance;
    }
}
