/*
 * A WPF ValidationRule that checks a gamer handle through UnifiedAccountInfoValidator; any
 * non-empty error string marks the input invalid and becomes the message.
 */
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace IXVEVO.UnifiedLogin.Utilities
{
    class UnifiedGamerHandleValidator : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string fieldValue;

            // At validation steps that pass a BindingExpression, the value is read from the bound
            // source property by reflection.
            if (value is BindingExpression)
            {
                var binding = (BindingExpression)value;
                fieldValue = binding.ResolvedSource.GetType().GetProperty(binding.ResolvedSourcePropertyName).GetValue(binding.ResolvedSource, null)?.ToString();
            }
            else
            {
                fieldValue = value?.ToString();
            }

            string err = UnifiedAccountInfoValidator.Instance.CheckFieldsValueIsValid(UnifiedAccountInfoFields.GamerHandle, fieldValue);

            // An empty error string means valid.
            if (err.Length > 0)
            {
                return new ValidationResult(false, err);
            }
            else
            {
                return ValidationResult.ValidResult;
            }
        }
    }
}
