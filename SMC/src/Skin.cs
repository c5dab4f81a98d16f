/*
 * Routes row-indexed updates on a plugin screen to that plugin's individually named skin controls,
 * and rescales those controls from a 1280×720 design layout to the active skin size. The plugin
 * reference passed to the constructor is the only shared state: every method reads or writes
 * controls through it, and nothing else is kept between calls. Rows 0 to 14 each own a type icon,
 * a text label and a watched icon, with separators 0 to 15 around them. GUI_Echelle_Elements
 * scales every control once; Relative_X and Relative_Y measure against the background, so their
 * results change after that pass.
 */
using System;
using System.Windows.Forms;
using MediaPortal.GUI.Library;
using Microsoft.VisualBasic.CompilerServices;

namespace SMC
{
    /// <summary>
    /// Each row setter is a fixed switch over named fields, so adding a row means adding a case to
    /// each setter and a matching call in GUI_Echelle_Elements.
    /// </summary>
    public class Skin
    {
        /// <summary>
        /// Only the reference is stored: controls are looked up on the plugin at each call, so a
        /// control replaced on the plugin later is the one the next call uses. A control that is
        /// null on the plugin makes the call that reaches it throw NullReferenceException.
        /// </summary>
        private Plugin _Parent;

        /// <summary>
        /// Keeps the plugin whose skin controls every method here reads and writes. Any member used
        /// here throws NullReferenceException if that plugin is null.
        /// </summary>
        public Skin(Plugin CLASS_Param1)
        {
            _Parent = CLASS_Param1;
        }

        /// <summary>
        /// Shows or hides one list separator by index. Only 0 to 15 are handled; any other index
        /// matches no case and does nothing, with no exception.
        /// </summary>
        public void SKINIMG_Separateur_Visible(int INT_PARAM1, bool BOOL_PARAM2)
        {
            // Logged on every call, including calls whose index is outside 0 to 15 and so change
            // nothing.
            Log.Debug("[SMC] Skin.vb >> Execution de SKINIMG_Separateur_Visible()", "");

            // Each index touches exactly one separator; for example index 3 changes only
            // SKINIMG_Separateur03, so hiding several separators takes one call per index.
            switch (INT_PARAM1)
            {
                case 0:
                    _Parent.SKINIMG_Separateur00.Visible = BOOL_PARAM2;
                    break;
                case 1:
                    _Parent.SKINIMG_Separateur01.Visible = BOOL_PARAM2;
                    break;
                case 2:
                    _Parent.SKINIMG_Separateur02.Visible = BOOL_PARAM2;
                    break;
                case 3:
                    _Parent.SKINIMG_Separateur03.Visible = BOOL_PARAM2;
                    break;
                case 4:
                    _Parent.SKINIMG_Separateur04.Visible = BOOL_PARAM2;
                    break;
                case 5:
                    _Parent.SKINIMG_Separateur05.Visible = BOOL_PARAM2;
                    break;
                case 6:
                    _Parent.SKINIMG_Separateur06.Visible = BOOL_PARAM2;
                    break;
                case 7:
                    _Parent.SKINIMG_Separateur07.Visible = BOOL_PARAM2;
                    break;
                case 8:
                    _Parent.SKINIMG_Separateur08.Visible = BOOL_PARAM2;
                    break;
                case 9:
                    _Parent.SKINIMG_Separateur09.Visible = BOOL_PARAM2;
                    break;
                case 10:
                    _Parent.SKINIMG_Separateur10.Visible = BOOL_PARAM2;
                    break;
                case 11:
                    _Parent.SKINIMG_Separateur11.Visible = BOOL_PARAM2;
                    break;
                case 12:
                    _Parent.SKINIMG_Separateur12.Visible = BOOL_PARAM2;
                    break;
                case 13:
                    _Parent.SKINIMG_Separateur13.Visible = BOOL_PARAM2;
                    break;
                case 14:
                    _Parent.SKINIMG_Separateur14.Visible = BOOL_PARAM2;
                    break;
                case 15:
                    _Parent.SKINIMG_Separateur15.Visible = BOOL_PARAM2;
                    break;
            }
        }

        /// <summary>
        /// Sets the type icon of one row, 0 to 14; any other index does nothing. A null or empty
        /// file name hides the icon and leaves its previous file name in place. Any other value
        /// makes the icon visible and loads that file.
        /// </summary>
        public void SKINIMG_Type_Setfilename(int INT_PARAM1, string STR_PARAM2)
        {
            // Written before the index is checked, so a log entry does not mean an icon changed.
            Log.Debug("[SMC] Skin.vb >> Execution de SKINIMG_Type_Setfilename()", "");

            // Handles one row fewer than the separators: index 15 is accepted by
            // SKINIMG_Separateur_Visible but falls through here.
            switch (INT_PARAM1)
            {
                case 0:
                    // Visibility is tied to the file name so that an empty row never shows a stale
                    // image.
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Type00.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Type00.Visible = true;
                        // SetFileName is called on every non-empty call; nothing here compares the
                        // new name with the one already on the control, and nothing checks that
                        // the file exists.
                        _Parent.SKINIMG_Type00.SetFileName(STR_PARAM2);
                    }
                    break;
                // Rows 1 to 14 repeat the row 0 rule exactly, each on its own SKINIMG_TypeNN
                // control; a change to the rule has to be copied into all fifteen cases.
                case 1:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Type01.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Type01.Visible = true;
                        _Parent.SKINIMG_Type01.SetFileName(STR_PARAM2);
                    }
                    break;
                case 2:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Type02.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Type02.Visible = true;
                        _Parent.SKINIMG_Type02.SetFileName(STR_PARAM2);
                    }
                    break;
                case 3:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Type03.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Type03.Visible = true;
                        _Parent.SKINIMG_Type03.SetFileName(STR_PARAM2);
                    }
                    break;
                case 4:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Type04.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Type04.Visible = true;
                        _Parent.SKINIMG_Type04.SetFileName(STR_PARAM2);
                    }
                    break;
                case 5:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Type05.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Type05.Visible = true;
                        _Parent.SKINIMG_Type05.SetFileName(STR_PARAM2);
                    }
                    break;
                case 6:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Type06.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Type06.Visible = true;
                        _Parent.SKINIMG_Type06.SetFileName(STR_PARAM2);
                    }
                    break;
                case 7:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Type07.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Type07.Visible = true;
                        _Parent.SKINIMG_Type07.SetFileName(STR_PARAM2);
                    }
                    break;
                case 8:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Type08.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Type08.Visible = true;
                        _Parent.SKINIMG_Type08.SetFileName(STR_PARAM2);
                    }
                    break;
                case 9:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Type09.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Type09.Visible = true;
                        _Parent.SKINIMG_Type09.SetFileName(STR_PARAM2);
                    }
                    break;
                case 10:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Type10.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Type10.Visible = true;
                        _Parent.SKINIMG_Type10.SetFileName(STR_PARAM2);
                    }
                    break;
                case 11:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Type11.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Type11.Visible = true;
                        _Parent.SKINIMG_Type11.SetFileName(STR_PARAM2);
                    }
                    break;
                case 12:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Type12.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Type12.Visible = true;
                        _Parent.SKINIMG_Type12.SetFileName(STR_PARAM2);
                    }
                    break;
                case 13:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Type13.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Type13.Visible = true;
                        _Parent.SKINIMG_Type13.SetFileName(STR_PARAM2);
                    }
                    break;
                // Last handled row; an index of 15 or more, or a negative one, matches no case.
                case 14:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Type14.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Type14.Visible = true;
                        _Parent.SKINIMG_Type14.SetFileName(STR_PARAM2);
                    }
                    break;
            }
        }

        /// <summary>
        /// Fills one text row, 0 to 14; any other index does nothing. STR_PARAM2 is a colour given
        /// as a numeric string. STR_PARAM3 becomes the label text and is assigned even when it is
        /// null or empty.
        /// </summary>
        public void SKINLBL_Texte_Label(int INT_PARAM1, string STR_PARAM2, string STR_PARAM3)
        {
            // Logged before any conversion, so a bad colour string still leaves this entry behind
            // when the call throws.
            Log.Debug("[SMC] Skin.vb >> Execution de SKINLBL_Texte_Label()", "");

            // The index picks one of the fifteen labels SKINLBL_Texte00 to SKINLBL_Texte14 and no
            // other control; the type and watched icons of the same row are set by their own
            // methods.
            switch (INT_PARAM1)
            {
                case 0:
                    // An empty colour keeps the label's current TextColor, so callers can change
                    // only the text. A non-empty value that Conversions.ToLong cannot parse throws
                    // InvalidCastException before the label text is set.
                    if (!string.IsNullOrEmpty(STR_PARAM2))
                    {
                        // Conversions.ToLong parses into a long, so a decimal string above
                        // int.MaxValue, such as "4294967295", converts without overflow.
                        _Parent.SKINLBL_Texte00.TextColor = Conversions.ToLong(STR_PARAM2);
                    }
                    // The text is assigned as given, so a null STR_PARAM3 is stored as null rather
                    // than being turned into an empty string.
                    _Parent.SKINLBL_Texte00.Label = STR_PARAM3;
                    break;
                // Rows 1 to 14 follow row 0: optional colour first, then text. Because the colour
                // step comes first in every case, a colour string that fails to convert leaves the
                // row's previous text in place.
                case 1:
                    if (!string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINLBL_Texte01.TextColor = Conversions.ToLong(STR_PARAM2);
                    }
                    _Parent.SKINLBL_Texte01.Label = STR_PARAM3;
                    break;
                case 2:
                    if (!string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINLBL_Texte02.TextColor = Conversions.ToLong(STR_PARAM2);
                    }
                    _Parent.SKINLBL_Texte02.Label = STR_PARAM3;
                    break;
                case 3:
                    if (!string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINLBL_Texte03.TextColor = Conversions.ToLong(STR_PARAM2);
                    }
                    _Parent.SKINLBL_Texte03.Label = STR_PARAM3;
                    break;
                case 4:
                    if (!string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINLBL_Texte04.TextColor = Conversions.ToLong(STR_PARAM2);
                    }
                    _Parent.SKINLBL_Texte04.Label = STR_PARAM3;
                    break;
                case 5:
                    if (!string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINLBL_Texte05.TextColor = Conversions.ToLong(STR_PARAM2);
                    }
                    _Parent.SKINLBL_Texte05.Label = STR_PARAM3;
                    break;
                case 6:
                    if (!string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINLBL_Texte06.TextColor = Conversions.ToLong(STR_PARAM2);
                    }
                    _Parent.SKINLBL_Texte06.Label = STR_PARAM3;
                    break;
                case 7:
                    if (!string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINLBL_Texte07.TextColor = Conversions.ToLong(STR_PARAM2);
                    }
                    _Parent.SKINLBL_Texte07.Label = STR_PARAM3;
                    break;
                case 8:
                    if (!string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINLBL_Texte08.TextColor = Conversions.ToLong(STR_PARAM2);
                    }
                    _Parent.SKINLBL_Texte08.Label = STR_PARAM3;
                    break;
                case 9:
                    if (!string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINLBL_Texte09.TextColor = Conversions.ToLong(STR_PARAM2);
                    }
                    _Parent.SKINLBL_Texte09.Label = STR_PARAM3;
                    break;
                case 10:
                    if (!string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINLBL_Texte10.TextColor = Conversions.ToLong(STR_PARAM2);
                    }
                    _Parent.SKINLBL_Texte10.Label = STR_PARAM3;
                    break;
                case 11:
                    if (!string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINLBL_Texte11.TextColor = Conversions.ToLong(STR_PARAM2);
                    }
                    _Parent.SKINLBL_Texte11.Label = STR_PARAM3;
                    break;
                case 12:
                    if (!string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINLBL_Texte12.TextColor = Conversions.ToLong(STR_PARAM2);
                    }
                    _Parent.SKINLBL_Texte12.Label = STR_PARAM3;
                    break;
                case 13:
                    if (!string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINLBL_Texte13.TextColor = Conversions.ToLong(STR_PARAM2);
                    }
                    _Parent.SKINLBL_Texte13.Label = STR_PARAM3;
                    break;
                // Last row; for an index outside 0 to 14 no case runs, so no label's colour or
                // text changes.
                case 14:
                    if (!string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINLBL_Texte14.TextColor = Conversions.ToLong(STR_PARAM2);
                    }
                    _Parent.SKINLBL_Texte14.Label = STR_PARAM3;
                    break;
            }
        }

        /// <summary>
        /// Sets the watched icon of one row, following the same rules as SKINIMG_Type_Setfilename.
        /// Rows 0 to 14 are handled, and a null or empty file name hides the icon without changing
        /// its file.
        /// </summary>
        public void SKINIMG_Vu_Setfilename(int INT_PARAM1, string STR_PARAM2)
        {
            Log.Debug("[SMC] Skin.vb >> Execution de SKINIMG_Vu_Setfilename()", "");

            // Uses the same 0 to 14 range as SKINIMG_Type_Setfilename, so one index addresses both
            // icons of the same row.
            switch (INT_PARAM1)
            {
                case 0:
                    // A hidden watched icon stays hidden until a later call with a non-empty name
                    // for the same row sets Visible back to true.
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Vu00.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Vu00.Visible = true;
                        _Parent.SKINIMG_Vu00.SetFileName(STR_PARAM2);
                    }
                    break;
                case 1:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Vu01.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Vu01.Visible = true;
                        _Parent.SKINIMG_Vu01.SetFileName(STR_PARAM2);
                    }
                    break;
                case 2:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Vu02.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Vu02.Visible = true;
                        _Parent.SKINIMG_Vu02.SetFileName(STR_PARAM2);
                    }
                    break;
                case 3:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Vu03.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Vu03.Visible = true;
                        _Parent.SKINIMG_Vu03.SetFileName(STR_PARAM2);
                    }
                    break;
                case 4:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Vu04.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Vu04.Visible = true;
                        _Parent.SKINIMG_Vu04.SetFileName(STR_PARAM2);
                    }
                    break;
                case 5:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Vu05.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Vu05.Visible = true;
                        _Parent.SKINIMG_Vu05.SetFileName(STR_PARAM2);
                    }
                    break;
                case 6:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Vu06.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Vu06.Visible = true;
                        _Parent.SKINIMG_Vu06.SetFileName(STR_PARAM2);
                    }
                    break;
                case 7:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Vu07.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Vu07.Visible = true;
                        _Parent.SKINIMG_Vu07.SetFileName(STR_PARAM2);
                    }
                    break;
                case 8:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Vu08.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Vu08.Visible = true;
                        _Parent.SKINIMG_Vu08.SetFileName(STR_PARAM2);
                    }
                    break;
                case 9:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Vu09.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Vu09.Visible = true;
                        _Parent.SKINIMG_Vu09.SetFileName(STR_PARAM2);
                    }
                    break;
                case 10:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Vu10.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Vu10.Visible = true;
                        _Parent.SKINIMG_Vu10.SetFileName(STR_PARAM2);
                    }
                    break;
                case 11:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Vu11.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Vu11.Visible = true;
                        _Parent.SKINIMG_Vu11.SetFileName(STR_PARAM2);
                    }
                    break;
                case 12:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Vu12.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Vu12.Visible = true;
                        _Parent.SKINIMG_Vu12.SetFileName(STR_PARAM2);
                    }
                    break;
                case 13:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Vu13.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Vu13.Visible = true;
                        _Parent.SKINIMG_Vu13.SetFileName(STR_PARAM2);
                    }
                    break;
                // Last handled row; there is no watched icon for index 15.
                case 14:
                    if (string.IsNullOrEmpty(STR_PARAM2))
                    {
                        _Parent.SKINIMG_Vu14.Visible = false;
                    }
                    else
                    {
                        _Parent.SKINIMG_Vu14.Visible = true;
                        _Parent.SKINIMG_Vu14.SetFileName(STR_PARAM2);
                    }
                    break;
            }
        }

        /// <summary>
        /// Its result agrees with GUI_Echelle's X scaling only when the background was 1280 wide
        /// before GUI_Echelle_Elements ran: that pass makes it exactly SkinSize.Width wide, so both
        /// then use the same ratio. Before that pass, a 1280-wide background makes this return its
        /// input unchanged.
        /// </summary>
        public int Relative_X(int INT_PARAM1)
        {
            Log.Debug("[SMC] Skin.vb >> Execution de Relative_X()", "");
            // Scales a design-grid X value (0 to 1280) by the current width of SKINIMG_Fond_Ecran,
            // not by GUIGraphicsContext.SkinSize. The result therefore depends on whether
            // GUI_Echelle_Elements has already resized the background. For example, with the
            // background at 1920 wide, Relative_X(640) = 1920 / 1280 × 640 = 960. Math.Round uses
            // round-half-to-even, so an exact .5 goes to the even integer. checked turns an
            // out-of-range result into an OverflowException instead of a wrapped value.
            return checked((int)Math.Round(_Parent.SKINIMG_Fond_Ecran.Width / 1280.0 * INT_PARAM1));
        }

        /// <summary>
        /// Vertical counterpart of Relative_X; before scaling, a background 720 high gives a ratio
        /// of 1, so Relative_Y(360) returns 360, and after scaling on a 1080-high skin it returns
        /// 540.
        /// </summary>
        public int Relative_Y(int INT_PARAM1)
        {
            Log.Debug("[SMC] Skin.vb >> Execution de Relative_Y()", "");
            // Same rule as Relative_X on the vertical axis, against a 720-high design grid. For
            // example, with the background at 1080 high, Relative_Y(360) = 1080 / 720 × 360 = 540.
            return checked((int)Math.Round(_Parent.SKINIMG_Fond_Ecran.Height / 720.0 * INT_PARAM1));
        }

        /// <summary>
        /// Rescales a skin control in place from the 1280×720 design grid to
        /// GUIGraphicsContext.SkinSize. Properties are found by reflection, so any control type
        /// works as long as it exposes readable and writable Width, Height, XPosition and
        /// YPosition. If one is missing, GetProperty returns null and the following GetValue throws
        /// NullReferenceException; any properties already processed stay scaled. Each call
        /// multiplies the current values again, so applying it twice to the same control scales it
        /// twice.
        /// </summary>
        public void GUI_Echelle(object OBJ_PARAM1)
        {
            // Logged once per control, so GUI_Echelle_Elements writes one of these entries for
            // each control it scales.
            Log.Debug("[SMC] Skin.vb >> Execution de GUI_Echelle()", "");

            // GetProperty matches a public property by its exact, case-sensitive name; the same
            // lookup is repeated for each of the four names below.
            var PROP_LOCALPROP1 = OBJ_PARAM1.GetType().GetProperty("Width");
            
            // Conversions.ToInteger accepts the property's boxed value whatever its numeric type.
            // The result is written back as an int, so SetValue needs the property to accept an
            // int.
            int INT_LOCALVAR1 = Conversions.ToInteger(PROP_LOCALPROP1.GetValue(OBJ_PARAM1, null));
            // Width follows the horizontal ratio. For example, on a 1920×1080 skin a width of 200
            // becomes 200 / 1280 × 1920 = 300.
            INT_LOCALVAR1 = checked((int)Math.Round(INT_LOCALVAR1 / 1280.0 * GUIGraphicsContext.SkinSize.Width));
            PROP_LOCALPROP1.SetValue(OBJ_PARAM1, INT_LOCALVAR1, null);

            // Height is scaled apart from Width, so on a skin whose aspect differs from the
            // 1280×720 grid a square control stops being square; for example 100×100 on a
            // 1600×1200 skin becomes 125×167, since 100 / 1280 × 1600 = 125 and 100 / 720 × 1200 ≈
            // 166.7.
            PROP_LOCALPROP1 = OBJ_PARAM1.GetType().GetProperty("Height");
            INT_LOCALVAR1 = Conversions.ToInteger(PROP_LOCALPROP1.GetValue(OBJ_PARAM1, null));
            // Height follows the vertical ratio. For example, on a 1920×1080 skin a height of 40
            // becomes 40 / 720 × 1080 = 60.
            INT_LOCALVAR1 = checked((int)Math.Round(INT_LOCALVAR1 / 720.0 * GUIGraphicsContext.SkinSize.Height));
            PROP_LOCALPROP1.SetValue(OBJ_PARAM1, INT_LOCALVAR1, null);

            PROP_LOCALPROP1 = OBJ_PARAM1.GetType().GetProperty("XPosition");
            // Positions are scaled from the origin, so a control at 0,0 stays at 0,0 on any skin
            // size.
            INT_LOCALVAR1 = Conversions.ToInteger(PROP_LOCALPROP1.GetValue(OBJ_PARAM1, null));
            // Positions use the same ratios as sizes, so a control keeps its place relative to the
            // screen. For example, an X of 640 on a 1920-wide skin becomes 960.
            INT_LOCALVAR1 = checked((int)Math.Round(INT_LOCALVAR1 / 1280.0 * GUIGraphicsContext.SkinSize.Width));
            // Each value is rounded on its own, so X plus Width can miss the scaled right edge by
            // a pixel. On a 1366-wide skin, X 7 and Width 7 each give about 7.47, rounded to 7,
            // for an edge at 14, while scaling the design edge 14 gives about 14.94, rounded to
            // 15.
            PROP_LOCALPROP1.SetValue(OBJ_PARAM1, INT_LOCALVAR1, null);

            PROP_LOCALPROP1 = OBJ_PARAM1.GetType().GetProperty("YPosition");
            // YPosition is read, scaled and written last, so if it is missing, Width, Height and
            // XPosition of the control are already changed when the exception is thrown.
            INT_LOCALVAR1 = Conversions.ToInteger(PROP_LOCALPROP1.GetValue(OBJ_PARAM1, null));
            INT_LOCALVAR1 = checked((int)Math.Round(INT_LOCALVAR1 / 720.0 * GUIGraphicsContext.SkinSize.Height));
            PROP_LOCALPROP1.SetValue(OBJ_PARAM1, INT_LOCALVAR1, null);
        }

        /// <summary>
        /// Applies GUI_Echelle once to every control on the screen. Because each pass multiplies
        /// the values again, this is meant to run a single time per set of design-grid values. The
        /// background goes first, and Relative_X and Relative_Y read its size, so any call to them
        /// after this point uses the scaled dimensions.
        /// </summary>
        public void GUI_Echelle_Elements()
        {
            Log.Debug("[SMC] Skin.vb >> Execution de GUI_Echelle_Elements()", "");

            // Once the background has been scaled on a 1920×1080 skin, a 1280×720 background is
            // 1920×1080, and Relative_X(1280) returns 1920.
            GUI_Echelle(_Parent.SKINIMG_Fond_Ecran);
            GUI_Echelle(_Parent.SKINIMG_Jaquette);
            // Controls are listed by hand, so a control added to the screen stays at design-grid
            // values until a call for it is added here.
            GUI_Echelle(_Parent.SKINTXT_Synopsis);
            GUI_Echelle(_Parent.SKINLBL_Heure);
            GUI_Echelle(_Parent.SKINIMG_Curseur);
            GUI_Echelle(_Parent.SKINIMG_Page_Haut);
            GUI_Echelle(_Parent.SKINIMG_Page_Bas);
            GUI_Echelle(_Parent.SKINLBL_Titre);
            GUI_Echelle(_Parent.SKINIMG_FondTitre);
            GUI_Echelle(_Parent.SKINIMG_FondHeure);
            GUI_Echelle(_Parent.SKINIMG_BordJaquette);
            // Rows are scaled as groups of separator, type icon, text label and watched icon. Row
            // order has no effect on the results, because each call reads only its own control and
            // SkinSize.
            GUI_Echelle(_Parent.SKINIMG_Separateur00);
            GUI_Echelle(_Parent.SKINIMG_Type00);
            GUI_Echelle(_Parent.SKINLBL_Texte00);
            GUI_Echelle(_Parent.SKINIMG_Vu00);
            GUI_Echelle(_Parent.SKINIMG_Separateur01);
            GUI_Echelle(_Parent.SKINIMG_Type01);
            GUI_Echelle(_Parent.SKINLBL_Texte01);
            GUI_Echelle(_Parent.SKINIMG_Vu01);
            GUI_Echelle(_Parent.SKINIMG_Separateur02);
            GUI_Echelle(_Parent.SKINIMG_Type02);
            GUI_Echelle(_Parent.SKINLBL_Texte02);
            GUI_Echelle(_Parent.SKINIMG_Vu02);
            GUI_Echelle(_Parent.SKINIMG_Separateur03);
            GUI_Echelle(_Parent.SKINIMG_Type03);
            GUI_Echelle(_Parent.SKINLBL_Texte03);
            GUI_Echelle(_Parent.SKINIMG_Vu03);
            GUI_Echelle(_Parent.SKINIMG_Separateur04);
            GUI_Echelle(_Parent.SKINIMG_Type04);
            GUI_Echelle(_Parent.SKINLBL_Texte04);
            GUI_Echelle(_Parent.SKINIMG_Vu04);
            GUI_Echelle(_Parent.SKINIMG_Separateur05);
            GUI_Echelle(_Parent.SKINIMG_Type05);
            GUI_Echelle(_Parent.SKINLBL_Texte05);
            GUI_Echelle(_Parent.SKINIMG_Vu05);
            GUI_Echelle(_Parent.SKINIMG_Separateur06);
            GUI_Echelle(_Parent.SKINIMG_Type06);
            GUI_Echelle(_Parent.SKINLBL_Texte06);
            GUI_Echelle(_Parent.SKINIMG_Vu06);
            GUI_Echelle(_Parent.SKINIMG_Separateur07);
            GUI_Echelle(_Parent.SKINIMG_Type07);
            GUI_Echelle(_Parent.SKINLBL_Texte07);
            GUI_Echelle(_Parent.SKINIMG_Vu07);
            GUI_Echelle(_Parent.SKINIMG_Separateur08);
            GUI_Echelle(_Parent.SKINIMG_Type08);
            GUI_Echelle(_Parent.SKINLBL_Texte08);
            GUI_Echelle(_Parent.SKINIMG_Vu08);
            GUI_Echelle(_Parent.SKINIMG_Separateur09);
            GUI_Echelle(_Parent.SKINIMG_Type09);
            GUI_Echelle(_Parent.SKINLBL_Texte09);
            GUI_Echelle(_Parent.SKINIMG_Vu09);
            GUI_Echelle(_Parent.SKINIMG_Separateur10);
            GUI_Echelle(_Parent.SKINIMG_Type10);
            GUI_Echelle(_Parent.SKINLBL_Texte10);
            GUI_Echelle(_Parent.SKINIMG_Vu10);
            GUI_Echelle(_Parent.SKINIMG_Separateur11);
            GUI_Echelle(_Parent.SKINIMG_Type11);
            GUI_Echelle(_Parent.SKINLBL_Texte11);
            GUI_Echelle(_Parent.SKINIMG_Vu11);
            GUI_Echelle(_Parent.SKINIMG_Separateur12);
            GUI_Echelle(_Parent.SKINIMG_Type12);
            GUI_Echelle(_Parent.SKINLBL_Texte12);
            GUI_Echelle(_Parent.SKINIMG_Vu12);
            GUI_Echelle(_Parent.SKINIMG_Separateur13);
            GUI_Echelle(_Parent.SKINIMG_Type13);
            GUI_Echelle(_Parent.SKINLBL_Texte13);
            GUI_Echelle(_Parent.SKINIMG_Vu13);
            GUI_Echelle(_Parent.SKINIMG_Separateur14);
            GUI_Echelle(_Parent.SKINIMG_Type14);
            GUI_Echelle(_Parent.SKINLBL_Texte14);
            // If any call above throws, the controls after it stay at design-grid values while
            // those before it are already scaled. Running the method again would scale those
            // earlier controls a second time: a width of 200 on a 1920-wide skin would go from 300
            // to 450.
            GUI_Echelle(_Parent.SKINIMG_Vu14);
            // There are sixteen separators (00 to 15) but only fifteen rows of type, text and
            // watched controls (00 to 14). This matches the ranges accepted by the setters above.
            GUI_Echelle(_Parent.SKINIMG_Separateur15);
        }
    }
}
