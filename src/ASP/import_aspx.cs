/*
 * Builds the server control tree for the import page, which runs inside the app-frame.master
 * master page and fills its ContentPlaceHolder3 region. The constructor reads a string resource
 * and a dependency list once per type and keeps them in statics. FrameworkInitialize points the
 * page at that resource, then __BuildControlTree registers a content template. That template nests
 * a table of rows, cells, labels, text boxes, a drop-down, a file upload, buttons, validators and
 * three update panels, each made by its own private builder. Builders for named controls store
 * each control in the matching page member, so the handlers wired here can reach it. Literal
 * markup goes between controls in render order, some inline and some from the shared string
 * resource.
 */
namespace ASP {
    #line 1 "Web_Root/import.aspx"
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    #line default
    #line hidden
    
    #line 1 "Web_Root/import.aspx"
    
    #line default
    #line hidden
    
    
    #line 26 "Web_Root/import.aspx"
    /// <summary>
    /// Page class for the import screen. It derives from app_frame_import, whose handlers and
    /// control members it wires up, and it implements IHttpHandler so the runtime can hand it a
    /// request directly. Its three static fields are shared by all instances. They are filled by an
    /// instance that finds __initialized false and are then reused by every later instance.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class import_aspx : global::app_frame_import, System.Web.IHttpHandler {
        
        /// <summary>
        /// Becomes true only after the string resource and file dependencies below are stored, so
        /// later constructors skip that work. Nothing in this class sets it back to false.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds what ReadStringResource returned. FrameworkInitialize passes it to
        /// SetStringResourcePointer, and every CreateResourceBasedLiteralControl call in the
        /// builders takes its literal markup from that resource.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped form of the five dependency paths listed in the constructor. FrameworkInitialize
        /// attaches it to each instance through AddWrappedFileDependencies.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Sets the page's virtual path, fills the shared statics on first use and lengthens the
        /// script timeout, in that order.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public import_aspx() {
            string[] dependencies;
            // Set on every instance, before the static check, so each page object carries its own
            // app-relative path whether or not it does the one-time setup.
            this.AppRelativeVirtualPath = "~/import.aspx";
            // One-time setup. Only an instance that sees the flag still false reads the resource
            // and builds the dependency list; any other instance goes straight to the timeout.
            if ((global::ASP.import_aspx.@__initialized == false)) {
                // Read before the flag is raised, so __stringResource is already assigned by the
                // time __initialized turns true.
                global::ASP.import_aspx.@__stringResource = this.ReadStringResource();
                // Five paths: the page itself, the master page and its code file, menu.inc, and
                // the page's code file. The array size must match the number of entries filled
                // below, or an index is left null or overflows.
                dependencies = new string[5];
                dependencies[0] = "~/import.aspx";
                dependencies[1] = "~/app-frame.master";
                dependencies[2] = "~/app-frame.master.cs";
                dependencies[3] = "~/menu.inc";
                dependencies[4] = "~/import.aspx.cs";
                // Converts the path list into the form AddWrappedFileDependencies expects, and
                // keeps it for all later instances.
                global::ASP.import_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // Raised last, after both statics have been assigned, so the flag only turns true
                // once the shared state is complete.
                global::ASP.import_aspx.@__initialized = true;
            }
            // HttpServerUtility.ScriptTimeout is measured in seconds, so 30,000,000 allows about
            // 347 days (30,000,000 / 86,400 ≈ 347.2) before the request times out. It is set on
            // every construction, not only during the one-time setup.
            this.Server.ScriptTimeout = 30000000;
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Creates the lblMess label that opens the content area. __BuildControlContent3 places it
        /// in the first row of the outer table, above tblcontrols.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControllblMess() {
            System.Web.UI.WebControls.Label @__ctrl;
            #line 177 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.WebControls.Label();
            #line default
            #line hidden
            #line 178 "Web_Root/import.aspx"
            // The page member is assigned before any property is set, so code-behind works on the
            // same object the tree renders.
            this.@lblMess = @__ctrl;
            #line default
            #line hidden
            #line 177 "Web_Root/import.aspx"
            @__ctrl.@TemplateControl = this;
            #line default
            #line hidden
            #line 177 "Web_Root/import.aspx"
            // Applies the control's skin from the page's stylesheet theme, if there is one, before
            // the explicit properties below. Properties assigned afterwards override values the
            // skin supplied.
            @__ctrl.@ApplyStyleSheetSkin(this.@Page);
            #line 179 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 177 "Web_Root/import.aspx"
            @__ctrl.@ID = "lblMess";
            #line default
            #line hidden
            #line 181 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 177 "Web_Root/import.aspx"
            // Blank at start, so the label renders no visible text until code-behind assigns some.
            @__ctrl.@Text = "";
            #line default
            #line hidden
            #line 186 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 177 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the heading label shown in the header row of the first table row. Unlike lblMess,
        /// it does not set TemplateControl.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControllblHeader() {
            System.Web.UI.WebControls.Label @__ctrl;
            #line 211 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.WebControls.Label();
            #line default
            #line hidden
            #line 212 "Web_Root/import.aspx"
            this.@lblHeader = @__ctrl;
            #line default
            #line hidden
            #line 211 "Web_Root/import.aspx"
            @__ctrl.@ApplyStyleSheetSkin(this.@Page);
            #line 213 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 211 "Web_Root/import.aspx"
            @__ctrl.@ID = "lblHeader";
            #line default
            #line hidden
            #line 215 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 211 "Web_Root/import.aspx"
            // Initial heading text. This is what renders unless code-behind replaces it during the
            // request.
            @__ctrl.@Text = "Import - Add";
            #line default
            #line hidden
            #line 216 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 211 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Hidden field placed beside the heading. It has no initial Value, so it posts back empty
        /// unless server or client code sets it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.HiddenField @__BuildControlhfRequestURL() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            #line 252 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            #line default
            #line hidden
            #line 253 "Web_Root/import.aspx"
            this.@hfRequestURL = @__ctrl;
            #line default
            #line hidden
            #line 252 "Web_Root/import.aspx"
            @__ctrl.@ID = "hfRequestURL";
            #line default
            #line hidden
            #line 257 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 252 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds a server-side table cell spanning both columns of the header table. Because it
        /// has an ID and a page member, code-behind can change its content or attributes at run
        /// time.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltd_Page_ToolTip() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            #line 261 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            #line default
            #line hidden
            #line 262 "Web_Root/import.aspx"
            this.@td_Page_ToolTip = @__ctrl;
            #line default
            #line hidden
            #line 261 "Web_Root/import.aspx"
            @__ctrl.@ID = "td_Page_ToolTip";
            #line default
            #line hidden
            #line 263 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 261 "Web_Root/import.aspx"
            @__ctrl.@ColSpan = 2;
            #line default
            #line hidden
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            #line 268 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 261 "Web_Root/import.aspx"
            // Only whitespace is added as content, so the cell renders visually empty until its
            // content is changed.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            #line default
            #line hidden
            #line 270 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 261 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the message label in the row under the tool-tip cell, with small black text in
        /// the defaultFont class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControllbl_message() {
            System.Web.UI.WebControls.Label @__ctrl;
            #line 325 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.WebControls.Label();
            #line default
            #line hidden
            #line 326 "Web_Root/import.aspx"
            this.@lbl_message = @__ctrl;
            #line default
            #line hidden
            #line 325 "Web_Root/import.aspx"
            @__ctrl.@ApplyStyleSheetSkin(this.@Page);
            #line 327 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 325 "Web_Root/import.aspx"
            @__ctrl.@ID = "lbl_message";
            #line default
            #line hidden
            #line 329 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 325 "Web_Root/import.aspx"
            @__ctrl.@CssClass = "defaultFont";
            #line default
            #line hidden
            #line 329 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 325 "Web_Root/import.aspx"
            // FontUnit.XSmall is a named size, not a pixel value. It renders as an inline
            // font-size, which takes precedence over a size coming from the defaultFont class.
            @__ctrl.@Font.@Size = System.Web.UI.WebControls.FontUnit.XSmall;
            #line default
            #line hidden
            #line 330 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 325 "Web_Root/import.aspx"
            @__ctrl.@ForeColor = System.Drawing.Color.Black;
            #line default
            #line hidden
            #line 333 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 325 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the 200-pixel text box for the import name. A star image follows it, and
        /// RequiredFieldValidator1 points at its ID.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlp_simple_import_import_name() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            #line 370 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            #line default
            #line hidden
            #line 371 "Web_Root/import.aspx"
            this.@p_simple_import_import_name = @__ctrl;
            #line default
            #line hidden
            #line 370 "Web_Root/import.aspx"
            @__ctrl.@ApplyStyleSheetSkin(this.@Page);
            #line 372 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 370 "Web_Root/import.aspx"
            @__ctrl.@ID = "p_simple_import_import_name";
            #line default
            #line hidden
            #line 375 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 370 "Web_Root/import.aspx"
            @__ctrl.@Width = new System.Web.UI.WebControls.Unit(200D, System.Web.UI.WebControls.UnitType.Pixel);
            #line default
            #line hidden
            #line 376 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 370 "Web_Root/import.aspx"
            @__ctrl.@CssClass = "controlfont";
            #line default
            #line hidden
            #line 380 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 370 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the required-field check for the import name. It is created disabled, so it takes
        /// no part in validation unless code-behind sets Enabled to true.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.RequiredFieldValidator @__BuildControlRequiredFieldValidator1() {
            System.Web.UI.WebControls.RequiredFieldValidator @__ctrl;
            #line 384 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.WebControls.RequiredFieldValidator();
            #line default
            #line hidden
            #line 385 "Web_Root/import.aspx"
            this.@RequiredFieldValidator1 = @__ctrl;
            #line default
            #line hidden
            #line 384 "Web_Root/import.aspx"
            @__ctrl.@ApplyStyleSheetSkin(this.@Page);
            #line default
            #line hidden
            #line 384 "Web_Root/import.aspx"
            @__ctrl.@ID = "RequiredFieldValidator1";
            #line default
            #line hidden
            #line 387 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 384 "Web_Root/import.aspx"
            // The target is found by ID string, so this value must stay equal to the name text
            // box's ID. Renaming one without the other breaks the lookup when the validator runs.
            @__ctrl.@ControlToValidate = "p_simple_import_import_name";
            #line default
            #line hidden
            #line 388 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 384 "Web_Root/import.aspx"
            // With Display set to None, the validator writes no text of its own. Its message
            // reaches the user only through ValidatorCalloutExtender1, which targets this
            // validator.
            @__ctrl.@Display = System.Web.UI.WebControls.ValidatorDisplay.None;
            #line default
            #line hidden
            #line 389 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 384 "Web_Root/import.aspx"
            @__ctrl.@ErrorMessage = "This is a required field.";
            #line default
            #line hidden
            #line 390 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 384 "Web_Root/import.aspx"
            @__ctrl.@Enabled = false;
            #line default
            #line hidden
            #line 391 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 384 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the AjaxControlToolkit callout that shows RequiredFieldValidator1's message as a
        /// popup beside the name box, with a warning icon and an invalid-field highlight.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private AjaxControlToolkit.ValidatorCalloutExtender @__BuildControlValidatorCalloutExtender1() {
            AjaxControlToolkit.ValidatorCalloutExtender @__ctrl;
            #line 394 "Web_Root/import.aspx"
            @__ctrl = new AjaxControlToolkit.ValidatorCalloutExtender();
            #line default
            #line hidden
            #line 395 "Web_Root/import.aspx"
            this.@ValidatorCalloutExtender1 = @__ctrl;
            #line default
            #line hidden
            #line 394 "Web_Root/import.aspx"
            @__ctrl.@ApplyStyleSheetSkin(this.@Page);
            #line default
            #line hidden
            #line 394 "Web_Root/import.aspx"
            @__ctrl.@ID = "ValidatorCalloutExtender1";
            #line default
            #line hidden
            #line 397 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 394 "Web_Root/import.aspx"
            // Targets the validator, not the text box: the extender takes its message and input
            // from RequiredFieldValidator1 by ID, so this string must match that validator's ID.
            @__ctrl.@TargetControlID = "RequiredFieldValidator1";
            #line default
            #line hidden
            #line 398 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 394 "Web_Root/import.aspx"
            @__ctrl.@WarningIconImageUrl = "Images/warning_small.gif";
            #line default
            #line hidden
            #line 399 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 394 "Web_Root/import.aspx"
            // CSS class the extender puts on the validated input while it is invalid. The file
            // upload's callout uses maskInvalid too, so both fields look the same when flagged.
            @__ctrl.@HighlightCssClass = "maskInvalid";
            #line default
            #line hidden
            #line 400 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 394 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the only cell of the first table row. It holds a nested table with the header
        /// label, the request-URL hidden field, the tool-tip cell, the message label, the name box,
        /// and the name box's validator and callout. Controls and literals are added through
        /// IParserAccessor in render order, so reordering these calls reorders the page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control5() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            #line 154 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            #line default
            #line hidden
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            #line 164 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 154 "Web_Root/import.aspx"
            // Opens a nested table, a row, a cell and a span that later literals close. The markup
            // is split around server controls, so the tags only balance when every part is added
            // in this order.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <table width=\"100%\" border=\"0\" bordercolor=\"black\" cellpadding=\"0\" cellspacing=\"0\">\r\n    <tr>\r\n    <td colspan=\"2\" class=\"Dynamic_PageHeaderRow\" style=\"height: 32px\">\r\n       <span></span><span style=\"font-size: 10pt;\" class=\'defaultFont\'>&nbsp;"));
            System.Web.UI.WebControls.Label @__ctrl1;
            #line 169 "Web_Root/import.aspx"
            @__ctrl1 = this.@__BuildControllblHeader();
            #line default
            #line hidden
            #line 169 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl1);
            #line 171 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 154 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</span><br />\r\n       "));
            System.Web.UI.WebControls.HiddenField @__ctrl2;
            #line 172 "Web_Root/import.aspx"
            @__ctrl2 = this.@__BuildControlhfRequestURL();
            #line default
            #line hidden
            #line 172 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl2);
            #line 173 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 154 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </td>\r\n    </tr>\r\n        <tr>\r\n            "));
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl3;
            #line 259 "Web_Root/import.aspx"
            @__ctrl3 = this.@__BuildControltd_Page_ToolTip();
            #line default
            #line hidden
            #line 259 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl3);
            #line 272 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 154 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        </tr>\r\n        <tr>\r\n            <td colspan=\"2\" style=\"height: 21px\" valign=\"top\">\r\n            <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td style=\"width:85%\">"));
            System.Web.UI.WebControls.Label @__ctrl4;
            #line 281 "Web_Root/import.aspx"
            @__ctrl4 = this.@__BuildControllbl_message();
            #line default
            #line hidden
            #line 281 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl4);
            #line 338 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line default
            // The markup between the message label and the name box comes from the shared string
            // resource, not an inline string. That requires SetStringResourcePointer to have run
            // in FrameworkInitialize before this template is built.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(9569, 466, true));
            System.Web.UI.WebControls.TextBox @__ctrl5;
            #line 365 "Web_Root/import.aspx"
            @__ctrl5 = this.@__BuildControlp_simple_import_import_name();
            #line default
            #line hidden
            #line 365 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl5);
            #line 382 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 154 "Web_Root/import.aspx"
            // Static star image after the name box. It is plain markup and stays even though
            // RequiredFieldValidator1 starts disabled.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("&nbsp;<img src=\"Images/star.gif\" alt=\"Required Field\" />\r\n            "));
            System.Web.UI.WebControls.RequiredFieldValidator @__ctrl6;
            #line 382 "Web_Root/import.aspx"
            @__ctrl6 = this.@__BuildControlRequiredFieldValidator1();
            #line default
            #line hidden
            #line 382 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl6);
            #line 392 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 154 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("&nbsp;\r\n            "));
            AjaxControlToolkit.ValidatorCalloutExtender @__ctrl7;
            #line 392 "Web_Root/import.aspx"
            @__ctrl7 = this.@__BuildControlValidatorCalloutExtender1();
            #line default
            #line hidden
            #line 392 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl7);
            #line 402 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 154 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            &nbsp;\r\n        </span></td>\r\n    </tr>\r\n        </table> \r\n        "));
            #line 407 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 154 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden
        
        #line 154 "Web_Root/import.aspx"
        /// <summary>
        /// Fills the first row's cell collection with its single cell. The row builder passes its
        /// Cells collection in instead of receiving a cell back.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control4(System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control5();
            @__ctrl.Add(@__ctrl1);
        }
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the first row of tblcontrols, the header and name section.
        /// __BuildControl__control2 adds it first.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableRow @__BuildControl__control3() {
            System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            #line 153 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableRow();
            #line default
            #line hidden
            #line 154 "Web_Root/import.aspx"
            this.@__BuildControl__control4(@__ctrl.@Cells);
            #line default
            #line hidden
            #line 409 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 153 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds a four-row notes box, 201 pixels wide, one pixel wider than the name box.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.TextBox @__BuildControlp_simple_import_notes() {
            System.Web.UI.WebControls.TextBox @__ctrl;
            #line 417 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.WebControls.TextBox();
            #line default
            #line hidden
            #line 418 "Web_Root/import.aspx"
            this.@p_simple_import_notes = @__ctrl;
            #line default
            #line hidden
            #line 417 "Web_Root/import.aspx"
            @__ctrl.@ApplyStyleSheetSkin(this.@Page);
            #line 419 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 417 "Web_Root/import.aspx"
            @__ctrl.@ID = "p_simple_import_notes";
            #line default
            #line hidden
            #line 421 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 417 "Web_Root/import.aspx"
            @__ctrl.@Rows = 4;
            #line default
            #line hidden
            #line 422 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 417 "Web_Root/import.aspx"
            // MultiLine makes the box render as a textarea, which is why Rows has a visible
            // effect; in single-line mode Rows would not change the box.
            @__ctrl.@TextMode = System.Web.UI.WebControls.TextBoxMode.MultiLine;
            #line default
            #line hidden
            #line 423 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 417 "Web_Root/import.aspx"
            @__ctrl.@Width = new System.Web.UI.WebControls.Unit(201D, System.Web.UI.WebControls.UnitType.Pixel);
            #line default
            #line hidden
            #line 424 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 417 "Web_Root/import.aspx"
            @__ctrl.@CssClass = "controlfont";
            #line default
            #line hidden
            #line 429 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 417 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the auto-posting drop-down inside UpdatePanel1. Each change of selection posts
        /// back and raises p_simple_import_target_object_SelectedIndexChanged.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.DropDownList @__BuildControlp_simple_import_target_object() {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            #line 553 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.WebControls.DropDownList();
            #line default
            #line hidden
            #line 554 "Web_Root/import.aspx"
            this.@p_simple_import_target_object = @__ctrl;
            #line default
            #line hidden
            #line 553 "Web_Root/import.aspx"
            @__ctrl.@TemplateControl = this;
            #line default
            #line hidden
            #line 553 "Web_Root/import.aspx"
            @__ctrl.@ApplyStyleSheetSkin(this.@Page);
            #line 555 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 553 "Web_Root/import.aspx"
            @__ctrl.@ID = "p_simple_import_target_object";
            #line default
            #line hidden
            #line 560 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 553 "Web_Root/import.aspx"
            // 185 pixels, the same width the inline style gives btnImport.
            @__ctrl.@Width = new System.Web.UI.WebControls.Unit(185D, System.Web.UI.WebControls.UnitType.Pixel);
            #line default
            #line hidden
            #line 561 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 553 "Web_Root/import.aspx"
            @__ctrl.@CssClass = "controlFont";
            #line default
            #line hidden
            #line 562 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 553 "Web_Root/import.aspx"
            // The list sits in UpdatePanel1, whose children act as triggers by default. So this
            // auto postback goes as an asynchronous request that refreshes that panel, and
            // UpdateProgress1 shows its loading image while the request runs.
            @__ctrl.@AutoPostBack = true;
            #line default
            #line hidden
            #line 563 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 553 "Web_Root/import.aspx"
            // The handler is attached while the control is built, before postback data is loaded,
            // so a changed selection raises it in the event stage of that postback.
            @__ctrl.@SelectedIndexChanged += new System.EventHandler(this.@p_simple_import_target_object_SelectedIndexChanged);
            #line default
            #line hidden
            #line 570 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 553 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Progress template contents: a loading image, added to whatever container the
        /// UpdateProgress control supplies each time it builds the template.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control10(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            #line 601 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                             <img src=\"Images/load.gif\" />\r\n                         "));
            #line 603 "Web_Root/import.aspx"
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the progress indicator nested inside UpdatePanel1, next to the drop-down.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.UpdateProgress @__BuildControlUpdateProgress1() {
            System.Web.UI.UpdateProgress @__ctrl;
            #line 597 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.UpdateProgress();
            #line default
            #line hidden
            #line 598 "Web_Root/import.aspx"
            this.@UpdateProgress1 = @__ctrl;
            #line default
            #line hidden
            #line 597 "Web_Root/import.aspx"
            @__ctrl.@TemplateControl = this;
            #line default
            #line hidden
            #line 598 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 597 "Web_Root/import.aspx"
            // The template is stored as a delegate. __BuildControl__control10 runs only when the
            // UpdateProgress builds its template, not here.
            @__ctrl.@ProgressTemplate = new System.Web.UI.CompiledTemplateBuilder(@__BuildControl__control10);
            #line default
            #line hidden
            #line 599 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 597 "Web_Root/import.aspx"
            @__ctrl.@ID = "UpdateProgress1";
            #line default
            #line hidden
            #line 605 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 597 "Web_Root/import.aspx"
            // Limits the indicator to asynchronous postbacks from UpdatePanel1. Requests that
            // refresh only the other panels do not show it.
            @__ctrl.@AssociatedUpdatePanelID = "UpdatePanel1";
            #line default
            #line hidden
            #line 608 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 597 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the label for the first template download entry, after the 'Download Template'
        /// caption. It sets no Text, so it starts empty.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControllblXLSLink() {
            System.Web.UI.WebControls.Label @__ctrl;
            #line 617 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.WebControls.Label();
            #line default
            #line hidden
            #line 618 "Web_Root/import.aspx"
            this.@lblXLSLink = @__ctrl;
            #line default
            #line hidden
            #line 617 "Web_Root/import.aspx"
            @__ctrl.@TemplateControl = this;
            #line default
            #line hidden
            #line 617 "Web_Root/import.aspx"
            @__ctrl.@ApplyStyleSheetSkin(this.@Page);
            #line 619 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 617 "Web_Root/import.aspx"
            @__ctrl.@ID = "lblXLSLink";
            #line default
            #line hidden
            #line 621 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 617 "Web_Root/import.aspx"
            @__ctrl.@CssClass = "controlfont";
            #line default
            #line hidden
            #line 622 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 617 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the second download label, separated from lblXLSLink by a non-breaking space.
        /// Like lblXLSLink it starts empty and lives in UpdatePanel1, so each refresh of that panel
        /// re-renders both labels.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControllblCSVLink() {
            System.Web.UI.WebControls.Label @__ctrl;
            #line 626 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.WebControls.Label();
            #line default
            #line hidden
            #line 627 "Web_Root/import.aspx"
            this.@lblCSVLink = @__ctrl;
            #line default
            #line hidden
            #line 626 "Web_Root/import.aspx"
            @__ctrl.@TemplateControl = this;
            #line default
            #line hidden
            #line 626 "Web_Root/import.aspx"
            @__ctrl.@ApplyStyleSheetSkin(this.@Page);
            #line 628 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 626 "Web_Root/import.aspx"
            @__ctrl.@ID = "lblCSVLink";
            #line default
            #line hidden
            #line 630 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 626 "Web_Root/import.aspx"
            @__ctrl.@CssClass = "controlfont";
            #line default
            #line hidden
            #line 631 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 626 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Content template for UpdatePanel1. It builds a small table with the target drop-down and
        /// progress indicator in one row and the two download labels in the next. It runs only when
        /// the panel builds its template, so these controls exist only from that point on.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control9(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            #line 572 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            <table border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                                                         \r\n                            <tr><td>"));
            System.Web.UI.WebControls.DropDownList @__ctrl1;
            #line 575 "Web_Root/import.aspx"
            @__ctrl1 = this.@__BuildControlp_simple_import_target_object();
            #line default
            #line hidden
            #line 575 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl1);
            #line 577 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 572 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                     "));
            System.Web.UI.UpdateProgress @__ctrl2;
            #line 577 "Web_Root/import.aspx"
            @__ctrl2 = this.@__BuildControlUpdateProgress1();
            #line default
            #line hidden
            #line 577 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl2);
            #line 610 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 572 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td></tr>\r\n\r\n                            <tr><td class=\"controllabelfont\">Download Template&nbsp;"));
            System.Web.UI.WebControls.Label @__ctrl3;
            #line 613 "Web_Root/import.aspx"
            @__ctrl3 = this.@__BuildControllblXLSLink();
            #line default
            #line hidden
            #line 613 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl3);
            #line 624 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 572 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("&nbsp;"));
            System.Web.UI.WebControls.Label @__ctrl4;
            #line 614 "Web_Root/import.aspx"
            @__ctrl4 = this.@__BuildControllblCSVLink();
            #line default
            #line hidden
            #line 614 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl4);
            #line 633 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 572 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td></tr>\r\n                                \r\n                             </table>\r\n                         "));
            #line 639 "Web_Root/import.aspx"
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds UpdatePanel1 around the target-object drop-down, its progress indicator and the
        /// download labels.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.UpdatePanel @__BuildControlUpdatePanel1() {
            System.Web.UI.UpdatePanel @__ctrl;
            #line 643 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.UpdatePanel();
            #line default
            #line hidden
            #line 644 "Web_Root/import.aspx"
            this.@UpdatePanel1 = @__ctrl;
            #line default
            #line hidden
            #line 643 "Web_Root/import.aspx"
            // The delegate is stored, not called here. The panel runs __BuildControl__control9 to
            // create its children.
            @__ctrl.@ContentTemplate = new System.Web.UI.CompiledTemplateBuilder(@__BuildControl__control9);
            #line default
            #line hidden
            #line 645 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 643 "Web_Root/import.aspx"
            @__ctrl.@ID = "UpdatePanel1";
            #line default
            #line hidden
            #line 647 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 643 "Web_Root/import.aspx"
            // In Conditional mode the panel refreshes only for a postback from its own children,
            // an explicit trigger, or an Update call from code-behind. Other asynchronous
            // postbacks leave its rendered content as it was.
            @__ctrl.@UpdateMode = System.Web.UI.UpdatePanelUpdateMode.Conditional;
            #line default
            #line hidden
            #line 652 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 643 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Hidden field with no initial value, placed after UpdatePanel1 and outside it. Its value
        /// is posted with every postback but is not re-rendered during that panel's partial
        /// refreshes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.HiddenField @__BuildControlp_simple_import_af_row_id() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            #line 659 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            #line default
            #line hidden
            #line 660 "Web_Root/import.aspx"
            this.@p_simple_import_af_row_id = @__ctrl;
            #line default
            #line hidden
            #line 659 "Web_Root/import.aspx"
            @__ctrl.@ID = "p_simple_import_af_row_id";
            #line default
            #line hidden
            #line 664 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 659 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the 285-pixel file picker for the import file. It sits directly in the table
        /// cell, not inside an UpdatePanel, so the file travels with btnImport's ordinary full
        /// postback.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.FileUpload @__BuildControlFileUpload1() {
            System.Web.UI.WebControls.FileUpload @__ctrl;
            #line 668 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.WebControls.FileUpload();
            #line default
            #line hidden
            #line 669 "Web_Root/import.aspx"
            this.@FileUpload1 = @__ctrl;
            #line default
            #line hidden
            #line 668 "Web_Root/import.aspx"
            @__ctrl.@ApplyStyleSheetSkin(this.@Page);
            #line 670 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 668 "Web_Root/import.aspx"
            @__ctrl.@ID = "FileUpload1";
            #line default
            #line hidden
            #line 672 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 668 "Web_Root/import.aspx"
            @__ctrl.@Width = new System.Web.UI.WebControls.Unit(285D, System.Web.UI.WebControls.UnitType.Pixel);
            #line default
            #line hidden
            #line 673 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 668 "Web_Root/import.aspx"
            @__ctrl.@CssClass = "controlfont";
            #line default
            #line hidden
            #line 678 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 668 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the required-field check on FileUpload1. Neither validator sets a
        /// ValidationGroup, so an empty file box fails validation for every control that validates
        /// the default group.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.RequiredFieldValidator @__BuildControlRequiredFieldValidator2() {
            System.Web.UI.WebControls.RequiredFieldValidator @__ctrl;
            #line 682 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.WebControls.RequiredFieldValidator();
            #line default
            #line hidden
            #line 683 "Web_Root/import.aspx"
            this.@RequiredFieldValidator2 = @__ctrl;
            #line default
            #line hidden
            #line 682 "Web_Root/import.aspx"
            @__ctrl.@ApplyStyleSheetSkin(this.@Page);
            #line default
            #line hidden
            #line 682 "Web_Root/import.aspx"
            @__ctrl.@ID = "RequiredFieldValidator2";
            #line default
            #line hidden
            #line 685 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 682 "Web_Root/import.aspx"
            @__ctrl.@ControlToValidate = "FileUpload1";
            #line default
            #line hidden
            #line 686 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 682 "Web_Root/import.aspx"
            @__ctrl.@Display = System.Web.UI.WebControls.ValidatorDisplay.None;
            #line default
            #line hidden
            #line 687 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 682 "Web_Root/import.aspx"
            // Explicitly enabled, unlike RequiredFieldValidator1, which is created disabled. So
            // the file is the only field the page requires by default.
            @__ctrl.@Enabled = true;
            #line default
            #line hidden
            #line 688 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 682 "Web_Root/import.aspx"
            @__ctrl.@ErrorMessage = "This is a required field.";
            #line default
            #line hidden
            #line 692 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 682 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the callout that shows RequiredFieldValidator2's message. It uses the same
        /// warning icon and highlight class as the name field's callout.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private AjaxControlToolkit.ValidatorCalloutExtender @__BuildControlValidatorCalloutExtender2() {
            AjaxControlToolkit.ValidatorCalloutExtender @__ctrl;
            #line 695 "Web_Root/import.aspx"
            @__ctrl = new AjaxControlToolkit.ValidatorCalloutExtender();
            #line default
            #line hidden
            #line 696 "Web_Root/import.aspx"
            this.@ValidatorCalloutExtender2 = @__ctrl;
            #line default
            #line hidden
            #line 695 "Web_Root/import.aspx"
            @__ctrl.@ApplyStyleSheetSkin(this.@Page);
            #line default
            #line hidden
            #line 695 "Web_Root/import.aspx"
            @__ctrl.@ID = "ValidatorCalloutExtender2";
            #line default
            #line hidden
            #line 698 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 695 "Web_Root/import.aspx"
            @__ctrl.@HighlightCssClass = "maskInvalid";
            #line default
            #line hidden
            #line 699 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 695 "Web_Root/import.aspx"
            @__ctrl.@TargetControlID = "RequiredFieldValidator2";
            #line default
            #line hidden
            #line 700 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 695 "Web_Root/import.aspx"
            @__ctrl.@WarningIconImageUrl = "Images/warning_small.gif";
            #line default
            #line hidden
            #line 703 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 695 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds an HTML input button labelled Save whose ServerClick event runs
        /// btnSave_ServerClick.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputButton @__BuildControlbtnSave() {
            System.Web.UI.HtmlControls.HtmlInputButton @__ctrl;
            #line 709 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputButton();
            #line default
            #line hidden
            #line 710 "Web_Root/import.aspx"
            this.@btnSave = @__ctrl;
            #line default
            #line hidden
            #line 709 "Web_Root/import.aspx"
            // Set through Attributes so the element renders as type button, not submit. A click
            // therefore does not submit the form by itself, and any postback comes from the
            // ServerClick wiring below.
            @__ctrl.@Attributes["type"] = "button";
            #line 711 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 709 "Web_Root/import.aspx"
            @__ctrl.@Value = "Save";
            #line default
            #line hidden
            #line 712 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 709 "Web_Root/import.aspx"
            @__ctrl.@ID = "btnSave";
            #line default
            #line hidden
            #line 713 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 709 "Web_Root/import.aspx"
            // Calls showLoad with true. btnUpdate passes false, which is the only client-side
            // difference between the two Save buttons.
            @__ctrl.@Attributes["onclick"] = "javascript:showLoad(true);";
            #line default
            #line hidden
            #line 714 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 709 "Web_Root/import.aspx"
            @__ctrl.@ServerClick += new System.EventHandler(this.@btnSave_ServerClick);
            #line default
            #line hidden
            #line 716 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 709 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds a second button, also labelled Save, wired to btnUpdate_ServerClick instead of
        /// btnSave_ServerClick. Both share text and type, so the user cannot tell which one was
        /// clicked; the button actually clicked decides which handler runs.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputButton @__BuildControlbtnUpdate() {
            System.Web.UI.HtmlControls.HtmlInputButton @__ctrl;
            #line 720 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputButton();
            #line default
            #line hidden
            #line 721 "Web_Root/import.aspx"
            this.@btnUpdate = @__ctrl;
            #line default
            #line hidden
            #line 720 "Web_Root/import.aspx"
            @__ctrl.@Attributes["type"] = "button";
            #line 722 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 720 "Web_Root/import.aspx"
            @__ctrl.@Value = "Save";
            #line default
            #line hidden
            #line 723 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 720 "Web_Root/import.aspx"
            @__ctrl.@ID = "btnUpdate";
            #line default
            #line hidden
            #line 724 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 720 "Web_Root/import.aspx"
            @__ctrl.@Attributes["onclick"] = "javascript:showLoad(false);";
            #line default
            #line hidden
            #line 725 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 720 "Web_Root/import.aspx"
            @__ctrl.@ServerClick += new System.EventHandler(this.@btnUpdate_ServerClick);
            #line default
            #line hidden
            #line 727 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 720 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the Reset button, which clears the form in the browser and has CausesValidation
        /// turned off.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputButton @__BuildControlbtnReset() {
            System.Web.UI.HtmlControls.HtmlInputButton @__ctrl;
            #line 731 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputButton();
            #line default
            #line hidden
            #line 732 "Web_Root/import.aspx"
            this.@btnReset = @__ctrl;
            #line default
            #line hidden
            #line 731 "Web_Root/import.aspx"
            @__ctrl.@Attributes["type"] = "button";
            #line 733 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 731 "Web_Root/import.aspx"
            // Resets the form object named aspnetForm in the browser and then returns false from
            // the click script.
            @__ctrl.@Attributes["OnClick"] = "aspnetForm.reset();return false;";
            #line default
            #line hidden
            #line 734 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 731 "Web_Root/import.aspx"
            @__ctrl.@Value = "Reset";
            #line default
            #line hidden
            #line 735 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 731 "Web_Root/import.aspx"
            @__ctrl.@ID = "btnReset";
            #line default
            #line hidden
            #line 736 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 731 "Web_Root/import.aspx"
            // Turned off, so the required-field validators do not run for this button.
            @__ctrl.@CausesValidation = false;
            #line default
            #line hidden
            #line 737 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 731 "Web_Root/import.aspx"
            // btnreset_ServerClick, with a lowercase r, is wired to ServerClick. The handler name
            // here must match the member's exact spelling, or the class does not compile.
            @__ctrl.@ServerClick += new System.EventHandler(this.@btnreset_ServerClick);
            #line default
            #line hidden
            #line 739 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 731 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the 'Import now' server button, which posts the form with the selected file and
        /// raises btnImport_ServerClick.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Button @__BuildControlbtnImport() {
            System.Web.UI.WebControls.Button @__ctrl;
            #line 747 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.WebControls.Button();
            #line default
            #line hidden
            #line 748 "Web_Root/import.aspx"
            this.@btnImport = @__ctrl;
            #line default
            #line hidden
            #line 747 "Web_Root/import.aspx"
            @__ctrl.@ApplyStyleSheetSkin(this.@Page);
            #line 749 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 747 "Web_Root/import.aspx"
            @__ctrl.@ID = "btnImport";
            #line default
            #line hidden
            #line 751 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 747 "Web_Root/import.aspx"
            @__ctrl.@Text = "Import now";
            #line default
            #line hidden
            #line 752 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 747 "Web_Root/import.aspx"
            // A failed extension check cancels the click; otherwise the loading indicator shows.
            @__ctrl.@OnClientClick = "javascript:if (!checkExtension()) return false; showLoad(true);";
            #line default
            #line hidden
            #line 756 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 747 "Web_Root/import.aspx"
            // Width is set as an inline style attribute, not through the Width property, giving
            // the button 185 pixels to match the target drop-down.
            @__ctrl.@Attributes["style"] = "width:185px";
            #line default
            #line hidden
            #line 757 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 747 "Web_Root/import.aspx"
            // Attached to Click even though the handler's name ends in ServerClick. Renaming the
            // handler means updating this line as well.
            @__ctrl.@Click += new System.EventHandler(this.@btnImport_ServerClick);
            #line default
            #line hidden
            #line 765 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 747 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the 'Import Statistics' link. It sits outside UpdatePanel2 but is registered as
        /// that panel's asynchronous trigger.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.LinkButton @__BuildControllnkImportStats() {
            System.Web.UI.WebControls.LinkButton @__ctrl;
            #line 769 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.WebControls.LinkButton();
            #line default
            #line hidden
            #line 770 "Web_Root/import.aspx"
            this.@lnkImportStats = @__ctrl;
            #line default
            #line hidden
            #line 770 "Web_Root/import.aspx"
            @__ctrl.@ApplyStyleSheetSkin(this.@Page);
            #line 771 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 769 "Web_Root/import.aspx"
            @__ctrl.@ID = "lnkImportStats";
            #line default
            #line hidden
            #line 772 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 769 "Web_Root/import.aspx"
            @__ctrl.@CssClass = "controlfont handCursor";
            #line default
            #line hidden
            #line 772 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 769 "Web_Root/import.aspx"
            @__ctrl.@Text = "Import Statistics";
            #line default
            #line hidden
            #line 773 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 769 "Web_Root/import.aspx"
            // ResetMessage runs in the browser first. The script does not return false, so the
            // postback still follows.
            @__ctrl.@OnClientClick = "javascript:ResetMessage();";
            #line default
            #line hidden
            #line 773 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 769 "Web_Root/import.aspx"
            @__ctrl.@ToolTip = "Show Import Statistics";
            #line default
            #line hidden
            #line 774 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 769 "Web_Root/import.aspx"
            // Validation is skipped, so statistics can be requested even when no file is chosen;
            // otherwise RequiredFieldValidator2 would block the postback.
            @__ctrl.@CausesValidation = false;
            #line default
            #line hidden
            #line 775 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 769 "Web_Root/import.aspx"
            // lnkImportStats_Click runs on the asynchronous postback raised through UpdatePanel2's
            // trigger. Changes it makes to controls inside that panel come back without a full
            // page reload.
            @__ctrl.@Click += new System.EventHandler(this.@lnkImportStats_Click);
            #line default
            #line hidden
            #line 776 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 769 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the statistics caption label inside pnlStatistics.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControllblstats() {
            System.Web.UI.WebControls.Label @__ctrl;
            #line 810 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.WebControls.Label();
            #line default
            #line hidden
            #line 811 "Web_Root/import.aspx"
            this.@lblstats = @__ctrl;
            #line default
            #line hidden
            #line 810 "Web_Root/import.aspx"
            @__ctrl.@ApplyStyleSheetSkin(this.@Page);
            #line 812 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 810 "Web_Root/import.aspx"
            @__ctrl.@ID = "lblstats";
            #line default
            #line hidden
            #line 814 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 810 "Web_Root/import.aspx"
            // Same text as the link that requests the statistics.
            @__ctrl.@Text = "Import Statistics";
            #line default
            #line hidden
            #line 815 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 810 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds a three-column cell below the caption inside pnlStatistics. It holds only
        /// whitespace, so it renders empty until its content is replaced.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControltd_Import_stats() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            #line 828 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            #line default
            #line hidden
            #line 829 "Web_Root/import.aspx"
            this.@td_Import_stats = @__ctrl;
            #line default
            #line hidden
            #line 828 "Web_Root/import.aspx"
            @__ctrl.@ID = "td_Import_stats";
            #line default
            #line hidden
            #line 830 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 828 "Web_Root/import.aspx"
            @__ctrl.@ColSpan = 3;
            #line default
            #line hidden
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            #line 840 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 828 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" \r\n                            "));
            #line 843 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 828 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the statistics panel, which wraps the caption label and the td_Import_stats cell
        /// in table markup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Panel @__BuildControlpnlStatistics() {
            System.Web.UI.WebControls.Panel @__ctrl;
            #line 780 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.WebControls.Panel();
            #line default
            #line hidden
            #line 781 "Web_Root/import.aspx"
            this.@pnlStatistics = @__ctrl;
            #line default
            #line hidden
            #line 780 "Web_Root/import.aspx"
            @__ctrl.@TemplateControl = this;
            #line default
            #line hidden
            #line 780 "Web_Root/import.aspx"
            @__ctrl.@ApplyStyleSheetSkin(this.@Page);
            #line 782 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 780 "Web_Root/import.aspx"
            @__ctrl.@ID = "pnlStatistics";
            #line default
            #line hidden
            #line 783 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 780 "Web_Root/import.aspx"
            @__ctrl.@Width = new System.Web.UI.WebControls.Unit(100D, System.Web.UI.WebControls.UnitType.Percentage);
            #line default
            #line hidden
            #line 785 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 780 "Web_Root/import.aspx"
            // Visible true means the panel is written to the page, and the display:none style
            // below then hides it in the browser. Client script can therefore reveal it without a
            // postback, whereas Visible false would leave it out of the output entirely.
            @__ctrl.@Visible = true;
            #line default
            #line hidden
            #line 786 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 780 "Web_Root/import.aspx"
            @__ctrl.@BorderColor = System.Drawing.Color.LightGray;
            #line default
            #line hidden
            #line 787 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 780 "Web_Root/import.aspx"
            @__ctrl.@Attributes["style"] = "display:none";
            #line default
            #line hidden
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            #line 797 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line default
            // The opening markup of the panel's inner table comes from the string resource. The
            // inline literals after lblstats and td_Import_stats close the rows and table it
            // opens.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(10035, 314, true));
            System.Web.UI.WebControls.Label @__ctrl1;
            #line 807 "Web_Root/import.aspx"
            @__ctrl1 = this.@__BuildControllblstats();
            #line default
            #line hidden
            #line 807 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl1);
            #line 842 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 780 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                                \r\n                            </td>\r\n                            </tr>\r\n                            <tr>\r\n                            "));
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl2;
            #line 826 "Web_Root/import.aspx"
            @__ctrl2 = this.@__BuildControltd_Import_stats();
            #line default
            #line hidden
            #line 826 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl2);
            #line 845 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 780 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            </tr>\r\n                            </table>\r\n                 \r\n                            "));
            #line 850 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 780 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Content template of UpdatePanel2: a one-cell table wrapping pnlStatistics, built when
        /// the panel creates its content.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control11(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            #line 792 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                <table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" style=\"width: 100%\">\r\n                    \r\n                    <tr>\r\n                        <td>\r\n                       \r\n                            "));
            System.Web.UI.WebControls.Panel @__ctrl1;
            #line 796 "Web_Root/import.aspx"
            @__ctrl1 = this.@__BuildControlpnlStatistics();
            #line default
            #line hidden
            #line 796 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl1);
            #line 803 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 792 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                 \r\n                                            \r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n                "));
            #line 849 "Web_Root/import.aspx"
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Creates the trigger that links the Click event of lnkImportStats to UpdatePanel2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.AsyncPostBackTrigger @__BuildControl__control13() {
            System.Web.UI.AsyncPostBackTrigger @__ctrl;
            #line 851 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.AsyncPostBackTrigger();
            #line default
            #line hidden
            #line 852 "Web_Root/import.aspx"
            // The ID is resolved by name when the panel registers its triggers, so it must match
            // the link's ID exactly. EventName must name an event the link exposes, here Click.
            @__ctrl.@ControlID = "lnkImportStats";
            #line default
            #line hidden
            #line 853 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 851 "Web_Root/import.aspx"
            @__ctrl.@EventName = "Click";
            #line default
            #line hidden
            #line 854 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 851 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden
        
        #line 851 "Web_Root/import.aspx"
        /// <summary>
        /// Adds the single trigger to the Triggers collection that __BuildControlUpdatePanel2
        /// passes in.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control12(System.Web.UI.UpdatePanelTriggerCollection @__ctrl) {
            System.Web.UI.AsyncPostBackTrigger @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control13();
            @__ctrl.Add(@__ctrl1);
        }
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds UpdatePanel2, which holds the statistics panel and refreshes when lnkImportStats
        /// is clicked.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.UpdatePanel @__BuildControlUpdatePanel2() {
            System.Web.UI.UpdatePanel @__ctrl;
            #line 856 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.UpdatePanel();
            #line default
            #line hidden
            #line 857 "Web_Root/import.aspx"
            this.@UpdatePanel2 = @__ctrl;
            #line default
            #line hidden
            #line 856 "Web_Root/import.aspx"
            @__ctrl.@ContentTemplate = new System.Web.UI.CompiledTemplateBuilder(@__BuildControl__control11);
            #line default
            #line hidden
            #line 858 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 856 "Web_Root/import.aspx"
            @__ctrl.@ID = "UpdatePanel2";
            #line default
            #line hidden
            #line 860 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 856 "Web_Root/import.aspx"
            // With Conditional mode and the trigger, this panel refreshes only for the statistics
            // link, a postback from inside it, or an explicit Update. The drop-down's postbacks in
            // UpdatePanel1 leave it unchanged.
            @__ctrl.@UpdateMode = System.Web.UI.UpdatePanelUpdateMode.Conditional;
            #line default
            #line hidden
            #line 862 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 856 "Web_Root/import.aspx"
            // Without this trigger the link, which lies outside the panel, would cause a full
            // postback instead of a partial refresh of the statistics.
            this.@__BuildControl__control12(@__ctrl.@Triggers);
            #line default
            #line hidden
            #line 874 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 856 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the only cell of the second row, which holds most of the form. In order it adds
        /// the notes box, UpdatePanel1 with the target list, the row-ID hidden field, the file
        /// upload with its validator and callout, the two Save buttons and Reset, the Import
        /// button, the statistics link and UpdatePanel2. Resource literals supply much of the
        /// markup in between, so the call order keeps the table tags nested.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control8() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            #line 428 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            #line default
            #line hidden
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            #line default
            #line hidden
            #line default
            // The markup before the notes box comes from the string resource, like the other long
            // literals in this cell.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(10349, 285, true));
            System.Web.UI.WebControls.TextBox @__ctrl1;
            #line 416 "Web_Root/import.aspx"
            @__ctrl1 = this.@__BuildControlp_simple_import_notes();
            #line default
            #line hidden
            #line 416 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl1);
            #line 435 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line default
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(10634, 594, true));
            System.Web.UI.UpdatePanel @__ctrl2;
            #line 541 "Web_Root/import.aspx"
            @__ctrl2 = this.@__BuildControlUpdatePanel1();
            #line default
            #line hidden
            #line 541 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl2);
            #line 646 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 428 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            System.Web.UI.WebControls.HiddenField @__ctrl3;
            #line 657 "Web_Root/import.aspx"
            @__ctrl3 = this.@__BuildControlp_simple_import_af_row_id();
            #line default
            #line hidden
            #line 657 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl3);
            #line 666 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line default
            // After this literal, FileUpload1, RequiredFieldValidator2 and
            // ValidatorCalloutExtender2 are added back to back, so they render next to each other
            // in the same cell.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(11228, 771, true));
            System.Web.UI.WebControls.FileUpload @__ctrl4;
            #line 666 "Web_Root/import.aspx"
            @__ctrl4 = this.@__BuildControlFileUpload1();
            #line default
            #line hidden
            #line 666 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.WebControls.RequiredFieldValidator @__ctrl5;
            #line 665 "Web_Root/import.aspx"
            @__ctrl5 = this.@__BuildControlRequiredFieldValidator2();
            #line default
            #line hidden
            #line 665 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl5);
            AjaxControlToolkit.ValidatorCalloutExtender @__ctrl6;
            #line 680 "Web_Root/import.aspx"
            @__ctrl6 = this.@__BuildControlValidatorCalloutExtender2();
            #line default
            #line hidden
            #line 680 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl6);
            #line default
            #line hidden
            #line default
            // The markup before the three HTML buttons is taken from the string resource. btnSave,
            // btnUpdate and btnReset then follow with no literal between them.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(11999, 570, true));
            System.Web.UI.HtmlControls.HtmlInputButton @__ctrl7;
            #line 705 "Web_Root/import.aspx"
            @__ctrl7 = this.@__BuildControlbtnSave();
            #line default
            #line hidden
            #line 705 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl7);
            System.Web.UI.HtmlControls.HtmlInputButton @__ctrl8;
            #line 718 "Web_Root/import.aspx"
            @__ctrl8 = this.@__BuildControlbtnUpdate();
            #line default
            #line hidden
            #line 718 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl8);
            System.Web.UI.HtmlControls.HtmlInputButton @__ctrl9;
            #line 729 "Web_Root/import.aspx"
            @__ctrl9 = this.@__BuildControlbtnReset();
            #line default
            #line hidden
            #line 729 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl9);
            #line 741 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 428 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n             <!--Morgan testing-->\r\n             "));
            System.Web.UI.WebControls.Button @__ctrl10;
            #line 745 "Web_Root/import.aspx"
            @__ctrl10 = this.@__BuildControlbtnImport();
            #line default
            #line hidden
            #line 745 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl10);
            #line 759 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 428 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n             "));
            System.Web.UI.WebControls.LinkButton @__ctrl11;
            #line 767 "Web_Root/import.aspx"
            @__ctrl11 = this.@__BuildControllnkImportStats();
            #line default
            #line hidden
            #line 767 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl11);
            #line default
            #line hidden
            #line default
            // The markup between the statistics link and UpdatePanel2 comes from the string
            // resource.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(12569, 421, true));
            System.Web.UI.UpdatePanel @__ctrl12;
            #line 840 "Web_Root/import.aspx"
            @__ctrl12 = this.@__BuildControlUpdatePanel2();
            #line default
            #line hidden
            #line 840 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl12);
            #line 876 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 428 "Web_Root/import.aspx"
            // Closes a cell, a row and a table opened earlier in this cell's markup, ending the
            // main form section.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n             </td>\r\n             </tr>\r\n    </table>\r\n        "));
            #line 880 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 428 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden
        
        #line 428 "Web_Root/import.aspx"
        /// <summary>
        /// Adds the second row's only cell to the Cells collection passed in.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control7(System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control8();
            @__ctrl.Add(@__ctrl1);
        }
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the second row of tblcontrols, added right after the header row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableRow @__BuildControl__control6() {
            System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            #line 427 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableRow();
            #line default
            #line hidden
            #line 428 "Web_Root/import.aspx"
            this.@__BuildControl__control7(@__ctrl.@Cells);
            #line default
            #line hidden
            #line 884 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 427 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the upload status label inside UpdatePanel3, with small defaultFont text and no
        /// initial content.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControllblStatusUpload() {
            System.Web.UI.WebControls.Label @__ctrl;
            #line 900 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.WebControls.Label();
            #line default
            #line hidden
            #line 901 "Web_Root/import.aspx"
            this.@lblStatusUpload = @__ctrl;
            #line default
            #line hidden
            #line 900 "Web_Root/import.aspx"
            @__ctrl.@TemplateControl = this;
            #line default
            #line hidden
            #line 900 "Web_Root/import.aspx"
            @__ctrl.@ApplyStyleSheetSkin(this.@Page);
            #line 902 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 900 "Web_Root/import.aspx"
            @__ctrl.@ID = "lblStatusUpload";
            #line default
            #line hidden
            #line 904 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 900 "Web_Root/import.aspx"
            @__ctrl.@CssClass = "defaultFont";
            #line default
            #line hidden
            #line 904 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 900 "Web_Root/import.aspx"
            @__ctrl.@Font.@Size = System.Web.UI.WebControls.FontUnit.XSmall;
            #line default
            #line hidden
            #line 905 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 900 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Content template of UpdatePanel3. It holds only lblStatusUpload, between whitespace
        /// literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control17(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            #line 912 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            System.Web.UI.WebControls.Label @__ctrl1;
            #line 914 "Web_Root/import.aspx"
            @__ctrl1 = this.@__BuildControllblStatusUpload();
            #line default
            #line hidden
            #line 914 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl1);
            #line 917 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 912 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    "));
            #line 920 "Web_Root/import.aspx"
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds UpdatePanel3. UpdateMode is not set, so it keeps the default of Always: the
        /// status label is re-rendered on every asynchronous postback from anywhere on the page,
        /// unlike the two conditional panels.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.UpdatePanel @__BuildControlUpdatePanel3() {
            System.Web.UI.UpdatePanel @__ctrl;
            #line 908 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.UpdatePanel();
            #line default
            #line hidden
            #line 909 "Web_Root/import.aspx"
            this.@UpdatePanel3 = @__ctrl;
            #line default
            #line hidden
            #line 908 "Web_Root/import.aspx"
            @__ctrl.@ContentTemplate = new System.Web.UI.CompiledTemplateBuilder(@__BuildControl__control17);
            #line default
            #line hidden
            #line 910 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 908 "Web_Root/import.aspx"
            @__ctrl.@ID = "UpdatePanel3";
            #line default
            #line hidden
            #line 922 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 908 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds errorTr's two-column cell, whose whole content is one literal from the string
        /// resource.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control19() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            #line 929 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            #line default
            #line hidden
            #line 930 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 929 "Web_Root/import.aspx"
            @__ctrl.@ColSpan = 2;
            #line default
            #line hidden
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            #line default
            #line hidden
            #line default
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(12990, 337, true));
            #line 955 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 929 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden
        
        #line 929 "Web_Root/import.aspx"
        /// <summary>
        /// Adds errorTr's only cell.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control18(System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control19();
            @__ctrl.Add(@__ctrl1);
        }
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the errorTr row, which an inline style hides when it is first rendered.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableRow @__BuildControlerrorTr() {
            System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            #line 887 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableRow();
            #line default
            #line hidden
            #line 888 "Web_Root/import.aspx"
            this.@errorTr = @__ctrl;
            #line default
            #line hidden
            #line 887 "Web_Root/import.aspx"
            @__ctrl.@ID = "errorTr";
            #line default
            #line hidden
            #line 889 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 887 "Web_Root/import.aspx"
            // display:none hides the row in the browser but keeps it in the output, so it can be
            // shown later without rebuilding it. The row has an ID and a page member, so server
            // code can change this attribute too.
            @__ctrl.@Attributes["style"] = "display:none;";
            #line default
            #line hidden
            #line 961 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 887 "Web_Root/import.aspx"
            this.@__BuildControl__control18(@__ctrl.@Cells);
            #line default
            #line hidden
            #line 964 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 887 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the only cell of the third row: a nested table with UpdatePanel3 and the status
        /// label, followed by errorTr.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control16() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            #line 881 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            #line default
            #line hidden
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            #line 883 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 881 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <table width=\"100%\" border=\"0\" bordercolor=\"black\" cellpadding=\"0\" cellspacing=\"0\">\r\n        \r\n    \r\n        \r\n         \r\n        <tr>\r\n            <td colspan=\"2\">\r\n                &nbsp;"));
            System.Web.UI.UpdatePanel @__ctrl1;
            #line 898 "Web_Root/import.aspx"
            @__ctrl1 = this.@__BuildControlUpdatePanel3();
            #line default
            #line hidden
            #line 898 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl1);
            #line 926 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 881 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            </td>\r\n        </tr>\r\n        "));
            System.Web.UI.HtmlControls.HtmlTableRow @__ctrl2;
            #line 927 "Web_Root/import.aspx"
            @__ctrl2 = this.@__BuildControlerrorTr();
            #line default
            #line hidden
            #line 927 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl2);
            #line 963 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 881 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </table>\r\n        "));
            #line 966 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 881 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden
        
        #line 881 "Web_Root/import.aspx"
        /// <summary>
        /// Adds the third row's only cell.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control15(System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control16();
            @__ctrl.Add(@__ctrl1);
        }
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the third row of tblcontrols, which holds the upload status and the error row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableRow @__BuildControl__control14() {
            System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            #line 878 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableRow();
            #line default
            #line hidden
            #line 881 "Web_Root/import.aspx"
            this.@__BuildControl__control15(@__ctrl.@Cells);
            #line default
            #line hidden
            #line 970 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 878 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the statistics label inside the hidden div_advanced block, with small defaultFont
        /// text and no initial content.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.Label @__BuildControllblStatistics() {
            System.Web.UI.WebControls.Label @__ctrl;
            #line 1014 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.WebControls.Label();
            #line default
            #line hidden
            #line 1015 "Web_Root/import.aspx"
            this.@lblStatistics = @__ctrl;
            #line default
            #line hidden
            #line 1014 "Web_Root/import.aspx"
            @__ctrl.@ApplyStyleSheetSkin(this.@Page);
            #line 1016 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 1014 "Web_Root/import.aspx"
            @__ctrl.@ID = "lblStatistics";
            #line default
            #line hidden
            #line 1018 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 1014 "Web_Root/import.aspx"
            @__ctrl.@CssClass = "defaultFont";
            #line default
            #line hidden
            #line 1019 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 1014 "Web_Root/import.aspx"
            @__ctrl.@Font.@Size = System.Web.UI.WebControls.FontUnit.XSmall;
            #line default
            #line hidden
            #line 1020 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 1014 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the fourth row's cell: a div with id div_advanced, hidden by inline style,
        /// wrapping a table that holds lblStatistics.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control22() {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl;
            #line 997 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableCell("td");
            #line default
            #line hidden
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            #line 1004 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 997 "Web_Root/import.aspx"
            // div_advanced is literal markup, not a server control, so it has no page member. The
            // server-side handle inside it is lblStatistics.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <div id=\"div_advanced\" style=\"display:none;border:solid 0px #000000\">\r\n         <table width=\"100%\" border=\"0\" bordercolor=\"black\" cellpadding=\"0\" cellspacing=\"0\">\r\n        <tr>\r\n            <td>"));
            System.Web.UI.WebControls.Label @__ctrl1;
            #line 1012 "Web_Root/import.aspx"
            @__ctrl1 = this.@__BuildControllblStatistics();
            #line default
            #line hidden
            #line 1012 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl1);
            #line 1022 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 997 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            </td>\r\n            </tr>\r\n            </table>\r\n            </div>   \r\n        "));
            #line 1029 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 997 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden
        
        #line 997 "Web_Root/import.aspx"
        /// <summary>
        /// Adds the fourth row's only cell.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control21(System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            System.Web.UI.HtmlControls.HtmlTableCell @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control22();
            @__ctrl.Add(@__ctrl1);
        }
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds the fourth and last row of tblcontrols.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTableRow @__BuildControl__control20() {
            System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            #line 995 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTableRow();
            #line default
            #line hidden
            #line 997 "Web_Root/import.aspx"
            this.@__BuildControl__control21(@__ctrl.@Cells);
            #line default
            #line hidden
            #line 1034 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 995 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden
        
        /// <summary>
        /// Adds the four rows of tblcontrols in render order: header and name, the main form,
        /// upload status and errors, then the hidden statistics block. Changing the order here
        /// moves those sections on the page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControl__control2(System.Web.UI.HtmlControls.HtmlTableRowCollection @__ctrl) {
            System.Web.UI.HtmlControls.HtmlTableRow @__ctrl1;
            @__ctrl1 = this.@__BuildControl__control3();
            @__ctrl.Add(@__ctrl1);
            @__ctrl1 = this.@__BuildControl__control6();
            @__ctrl.Add(@__ctrl1);
            @__ctrl1 = this.@__BuildControl__control14();
            @__ctrl.Add(@__ctrl1);
            @__ctrl1 = this.@__BuildControl__control20();
            @__ctrl.Add(@__ctrl1);
        }
        
        #line default
        #line hidden
        
        /// <summary>
        /// Builds tblcontrols, a full-width server-side table with no padding, spacing or border.
        /// __BuildControl__control2 supplies its rows.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlTable @__BuildControltblcontrols() {
            System.Web.UI.HtmlControls.HtmlTable @__ctrl;
            #line 147 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.HtmlControls.HtmlTable();
            #line default
            #line hidden
            #line 148 "Web_Root/import.aspx"
            this.@tblcontrols = @__ctrl;
            #line default
            #line hidden
            #line 147 "Web_Root/import.aspx"
            @__ctrl.@TemplateControl = this;
            #line default
            #line hidden
            #line 147 "Web_Root/import.aspx"
            @__ctrl.@Width = "100%";
            #line default
            #line hidden
            #line 147 "Web_Root/import.aspx"
            @__ctrl.@CellPadding = 0;
            #line default
            #line hidden
            #line 147 "Web_Root/import.aspx"
            @__ctrl.@CellSpacing = 0;
            #line default
            #line hidden
            #line 147 "Web_Root/import.aspx"
            @__ctrl.@Border = 0;
            #line default
            #line hidden
            #line 148 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 147 "Web_Root/import.aspx"
            @__ctrl.@ID = "tblcontrols";
            #line default
            #line hidden
            #line 147 "Web_Root/import.aspx"
            // Rows are added after the table's attributes and ID are set. The table's own Rows
            // collection is passed in to be filled.
            this.@__BuildControl__control2(@__ctrl.@Rows);
            #line default
            #line hidden
            #line 147 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden

        /// <summary>
        /// Builds the hfdeleteclick hidden field, placed after tblcontrols in the outer table.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.HiddenField @__BuildControlhfdeleteclick() {
            System.Web.UI.WebControls.HiddenField @__ctrl;
            #line 1027 "Web_Root/import.aspx"
            @__ctrl = new System.Web.UI.WebControls.HiddenField();
            #line default
            #line hidden
            #line 1028 "Web_Root/import.aspx"
            this.@hfdeleteclick = @__ctrl;
            #line default
            #line hidden
            #line 1027 "Web_Root/import.aspx"
            @__ctrl.@TemplateControl = this;
            #line default
            #line hidden
            #line 1027 "Web_Root/import.aspx"
            @__ctrl.@ID = "hfdeleteclick";
            #line default
            #line hidden
            #line 1027 "Web_Root/import.aspx"
            // Starts as the string "0", which is the value posted back unless client script
            // changes it first.
            @__ctrl.@Value = "0";
            #line default
            #line hidden
            #line 1027 "Web_Root/import.aspx"
            return @__ctrl;
            #line default
            #line hidden
        }
        
        #line default
        #line hidden
        

        #line 126 "Web_Root/import.aspx"
        /// <summary>
        /// Builds the content placed into the master page's ContentPlaceHolder3: a literal form
        /// tag, an outer table holding lblMess, tblcontrols and hfdeleteclick, and then a long
        /// block of markup from the string resource. It runs when the master page creates that
        /// content, not during __BuildControlTree.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent3(System.Web.UI.Control @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            #line 128 "Web_Root/import.aspx"
            // This form tag, named tstest, is literal text, not a server control, so the server
            // keeps no reference to it.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" \r\n    <form name=\"tstest\">\r\n    <table width=\"100%\" border=\"0\" bordercolor=\"red\" cellpadding=\"0\" cellspacing=\"0\">    \r\n    <tr><td>"));
            System.Web.UI.WebControls.Label @__ctrl1;
            #line 132 "Web_Root/import.aspx"
            @__ctrl1 = this.@__BuildControllblMess();
            #line default
            #line hidden
            #line 132 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl1);
            #line 189 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line 128 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" </td></tr>\r\n    <tr>\r\n    <td>\r\n    "));
            System.Web.UI.HtmlControls.HtmlTable @__ctrl2;
            #line 192 "Web_Root/import.aspx"
            @__ctrl2 = this.@__BuildControltblcontrols();
            #line default
            #line hidden
            #line 192 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl2);
            #line 128 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </td></tr><tr>        \r\n    <td align=\"left\">\r\n        &nbsp;&nbsp;"));
            System.Web.UI.WebControls.HiddenField @__ctrl3;
            #line 1028 "Web_Root/import.aspx"
            @__ctrl3 = this.@__BuildControlhfdeleteclick();
            #line default
            #line hidden
            #line 1028 "Web_Root/import.aspx"
            @__parser.AddParsedSubObject(@__ctrl3);
            #line 1047 "Web_Root/import.aspx"
            #line default
            #line hidden
            #line default
            // All the markup after hfdeleteclick comes from the string resource in one block.
            @__parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(13327, 5514, true));
            #line default
            #line hidden
        }
        
        #line default
        #line hidden
        

        #line 126 "Web_Root/import.aspx"
        /// <summary>
        /// Applies the page's directive settings and registers the content template. It runs from
        /// FrameworkInitialize, and the form controls themselves are created later, when the
        /// template is built.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(import_aspx @__ctrl) {
            
            #line 126 "Web_Root/import.aspx"
            // Event validation is turned off for this page, so posted values are not checked
            // against the values rendered to the client.
            @__ctrl.@EnableEventValidation = false;
            #line default
            #line hidden
            
            #line 126 "Web_Root/import.aspx"
            // Sets the master page by relative path. The content registered below is merged into
            // it by placeholder ID.
            @__ctrl.@MasterPageFile = "app-frame.master";
            #line default
            #line hidden
            
            #line 127 "Web_Root/import.aspx"
            // Culture is set while the tree is being built, before any content template runs, so
            // controls built later parse and format text with whatever culture this sets.
            this.@InitializeCulture();
            #line default
            #line hidden
            
            #line 126 "Web_Root/import.aspx"
            // The ID must match a ContentPlaceHolder in the master page. The builder delegate runs
            // only when the master page creates that content.
            @__ctrl.@AddContentTemplate("ContentPlaceHolder3", new System.Web.UI.CompiledTemplateBuilder(@__BuildControlContent3));
            #line default
            #line hidden
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            #line default
            #line hidden
            #line 126 "Web_Root/import.aspx"
            // Whitespace outside the content block. With a master page, only Content controls may
            // appear at the top level, so this literal carries nothing but whitespace.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n  \r\n"));
            #line default
            #line hidden
        }
        
        #line default
        #line hidden
        
        #line 124 "Web_Root/import.aspx"
        /// <summary>
        /// Sets up the page object: base setup first, then the string resource, then the control
        /// tree, then file dependencies.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.@FrameworkInitialize();
            // Must come before any resource-based literal is created, because every
            // CreateResourceBasedLiteralControl call in the templates reads from the resource set
            // here.
            this.@SetStringResourcePointer(global::ASP.import_aspx.@__stringResource, 0);
            // Passes this same instance in as the page to configure.
            this.@__BuildControlTree(this);
            // Attaches to this instance the dependency list that the constructor built once and
            // shared.
            this.@AddWrappedFileDependencies(global::ASP.import_aspx.@__fileDependencies);
        }
        
        #line default
        #line hidden
        
        /// <summary>
        /// Returns a fixed constant, so every instance of this page type reports the same value.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -1146541985;
        }
        
        /// <summary>
        /// Passes the request context straight to the base implementation, which runs the page life
        /// cycle that builds and renders this tree.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
