// Stand-in for AjaxControlToolkit's ValidatorCalloutExtender: the toolkit is not served by the
// package registry here, so this holds only the members the import page sets and renders a small
// callout of its own.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    /// <summary>
    /// Shows the target validator's ErrorMessage next to the validated field, with a warning icon,
    /// and gives the field HighlightCssClass while the validator fails: on the server after a
    /// postback, and in the browser whenever ASP.NET's client validation updates the validator.
    /// </summary>
    public class ValidatorCalloutExtender : Control
    {
        public string TargetControlID { get; set; }

        public string WarningIconImageUrl { get; set; }

        public string HighlightCssClass { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            BaseValidator validator = NamingContainer.FindControl(TargetControlID) as BaseValidator;
            if (validator == null || !validator.Enabled)
            {
                return;
            }
            Control field = validator.NamingContainer.FindControl(validator.ControlToValidate);
            string fieldId = field == null ? "" : field.ClientID;

            writer.Write("<span id=\"" + ClientID + "\" class=\"validatorCallout\" style=\"display:"
                + (validator.IsValid ? "none" : "inline") + "\">&nbsp;<img src=\""
                + ResolveClientUrl(WarningIconImageUrl) + "\" alt=\"\" />&nbsp;"
                + System.Web.HttpUtility.HtmlEncode(validator.ErrorMessage) + "</span>");
            writer.Write("<script type=\"text/javascript\">(function () {"
                + "var callout = document.getElementById('" + ClientID + "');"
                + "var field = document.getElementById('" + fieldId + "');"
                + "function show(invalid) { callout.style.display = invalid ? 'inline' : 'none';"
                + " if (field) { field.className = field.className.replace(/\\s*" + HighlightCssClass + "/g, '') + (invalid ? ' " + HighlightCssClass + "' : ''); } }"
                + "show(callout.style.display != 'none');"
                + "var update = window.ValidatorUpdateDisplay; if (!update) return;"
                + "window.ValidatorUpdateDisplay = function (val) { update(val);"
                + " if (val.id == '" + validator.ClientID + "') show(!val.isvalid); };"
                + "})();</script>");
        }
    }
}
