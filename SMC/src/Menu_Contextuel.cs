/*
 * Shows MediaPortal context menus for the element selected in the plugin's explorer and carries
 * out the chosen action on disk and in the list. Afficher picks a video or a series menu from
 * Selection_Type and dispatches to Deplacer, Supprimer, Renommer, Supprimer_Repertoire, an
 * Allocine search or a seen-mark toggle. Every action reads and changes state held by the parent
 * Plugin's explorer: the VideoElements array and the absolute and relative positions into it.
 * Deleting, moving and renaming take the element's ".smc" and ".j.smc" side files along, update
 * VideoElements to match, and then call EXPLORER_Rafraichir to redraw.
 */
using System.IO;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace SMC
{
    /// <summary>
    /// Holds no state of its own beyond the parent Plugin. Every method reaches the explorer,
    /// configuration, Allocine search, XML writer and cover image through it, always acting on
    /// VideoElements[INT_Fichier_PositionAbsolue] as the selected element.
    /// </summary>
    public class Menu_Contextuel
    {
        /// <summary>
        /// Set once by the constructor. Every method dereferences it without a null check, so a
        /// null Plugin fails at the first menu call.
        /// </summary>
        private Plugin _Parent;

        public Menu_Contextuel(Plugin CLASS_Param1)
        {
            _Parent = CLASS_Param1;
        }

        /// <summary>
        /// Chooses the menu from Selection_Type: any value above 1 gets the video menu, exactly 1
        /// gets the series menu, and anything else shows nothing. The selected label index is then
        /// mapped to an action by position, so the order of the Add calls and the case numbers must
        /// change together.
        /// </summary>
        public void Afficher()
        {
            MediaPortal.GUI.Library.Log.Debug("[SMC] Menu_Contextuel.vb >> Execution de Afficher()", "");

            // CONTEXT MENU VIDEO
            if (Operators.ConditionalCompareObjectGreater(_Parent.SMC_Explorer.Selection_Type(), 1, false))
            {
                // The dialog comes from the window manager rather than being created, so Reset
                // clears entries left from the previous use before new ones are added.
                var GUI_menu = (MediaPortal.Dialogs.GUIDialogMenu)MediaPortal.GUI.Library.GUIWindowManager.GetWindow((int)MediaPortal.GUI.Library.GUIWindow.Window.WINDOW_DIALOG_MENU);
                GUI_menu.Reset();
                GUI_menu.ShowQuickNumbers = false;

                string STR_Heading = _Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Nom;
                // The heading drops the text after the last dot. For "Film.2010.avi", InStrRev
                // finds the dot at 10, and Left keeps 9 characters, giving "Film.2010". A name
                // with no dot is shown whole.
                if (Strings.InStr(STR_Heading, ".", Constants.vbBinaryCompare) > 0)
                {
                    STR_Heading = Strings.Left(STR_Heading, checked(Strings.InStrRev(STR_Heading, ".", -1, Constants.vbBinaryCompare) - 1));
                }
                GUI_menu.SetHeading(STR_Heading);
                // These five labels give indexes 0 to 4 in the switch below: search, move, delete,
                // seen toggle, rename. The toggle label always sits at index 3 whichever wording
                // is used.
                GUI_menu.Add("RECHERCHE FILM ALLOCINE");
                GUI_menu.Add("DEPLACER");
                GUI_menu.Add("SUPPRIMER");

                // Any Vu above zero counts as seen, so the label offers to clear it; zero or below
                // offers to set it.
                if (_Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Vu > 0)
                {
                    GUI_menu.Add("MARQUER COMME NON VU");
                }
                else
                {
                    GUI_menu.Add("MARQUER COMME VU");
                }

                GUI_menu.Add("RENOMMER");
                GUI_menu.DoModal(MediaPortal.GUI.Library.GUIWindowManager.ActiveWindow);

                switch (GUI_menu.SelectedLabel)
                {
                    case 0:
                        // Passes the selected path to the Allocine search; this menu does nothing
                        // else after it.
                        _Parent.SMC_Allocine.Recherche_Film(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()));
                        break;
                    case 1:
                        Deplacer();
                        break;
                    case 2:
                        Supprimer();
                        break;
                    case 3:
                        {
                            // Builds the full record for the side file, since EcrireElements
                            // receives the whole structure rather than only the changed Vu field.
                            Gestion_XML.STRUC_XML_smc STRUC_Smc = new Gestion_XML.STRUC_XML_smc();

                            // Flips the mark both in the record to write and in the in-memory
                            // element, so the list shows the new state without reading the file
                            // again. Seen is stored as 2 and not seen as 0.
                            if (_Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Vu > 0)
                            {
                                STRUC_Smc.Vu = 0;
                                _Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Vu = 0;
                            }
                            else
                            {
                                STRUC_Smc.Vu = 2;
                                _Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Vu = 2;
                            }

                            // Position, DVDPosition, Duree and Synopsis are copied from the
                            // current selection so that rewriting the side file keeps them
                            // alongside the new Vu value.
                            STRUC_Smc.Position = Conversions.ToInteger(_Parent.SMC_Explorer.Selection_Position());
                            STRUC_Smc.DVDPosition = _Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].DVDPosition;
                            STRUC_Smc.Duree = Conversions.ToInteger(_Parent.SMC_Explorer.Selection_Duree());
                            STRUC_Smc.Synopsis = _Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Synopsis;
                            STRUC_Smc.DVDPosition = _Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].DVDPosition;
                            // The side file sits next to the media file, named as its full path
                            // plus ".smc".
                            _Parent.SMC_Gestion_XML.EcrireElements(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()) + ".smc", STRUC_Smc);

                            _Parent.SMC_Explorer.EXPLORER_Rafraichir();
                            break;
                        }

                    case 4:
                        Renommer();
                        break;
                }
            }

            // CONTEXT MENU SERIE, only when no video menu ran: its action may have changed the list
            else if (Operators.ConditionalCompareObjectEqual(_Parent.SMC_Explorer.Selection_Type(), 1, false))
            {
                // Records whether the cover entry was added, because that one optional item shifts
                // every later label up by one index.
                bool BOOL_JAQUETTE = false;

                var GUI_menu = (MediaPortal.Dialogs.GUIDialogMenu)MediaPortal.GUI.Library.GUIWindowManager.GetWindow((int)MediaPortal.GUI.Library.GUIWindow.Window.WINDOW_DIALOG_MENU);
                GUI_menu.Reset();
                GUI_menu.ShowQuickNumbers = false;
                GUI_menu.SetHeading(_Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Nom);
                GUI_menu.Add("RECHERCHE SERIETV ALLOCINE");
                // The cover entry is offered only if the ".j.smc" file beside the folder exists
                // when the menu is built.
                if (File.Exists(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin() + ".j.smc")))
                {
                    BOOL_JAQUETTE = true;
                    GUI_menu.Add("SUPPRIMER LA JAQUETTE");
                }
                GUI_menu.Add("RENOMMER LE REPERTOIRE");
                GUI_menu.Add("SUPPRIMER LE REPERTOIRE");
                GUI_menu.DoModal(MediaPortal.GUI.Library.GUIWindowManager.ActiveWindow);

                // With a cover the labels are 0 search, 1 delete cover, 2 rename, 3 delete folder;
                // without one they are 0 search, 1 rename, 2 delete folder. BOOL_JAQUETTE decides
                // what indexes 1 and 2 mean, and index 3 exists only with a cover.
                switch (GUI_menu.SelectedLabel)
                {
                    case 0:
                        _Parent.SMC_Allocine.Recherche_Serie(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()));
                        break;
                    case 1:
                        {
                            if (BOOL_JAQUETTE)
                            {
                                // The file is checked again before deleting, since it may have
                                // gone while the dialog was open.
                                if (File.Exists(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin() + ".j.smc")))
                                {
                                    File.Delete(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin() + ".j.smc"));
                                    // Clears the cover image in the skin so it no longer shows the
                                    // deleted file; the list is not refreshed here.
                                    _Parent.SKINIMG_Jaquette.SetFileName("");
                                }
                            }
                            else
                            {
                                Renommer();
                            }
                            break;
                        }

                    case 2:
                        {
                            if (BOOL_JAQUETTE)
                            {
                                Renommer();
                            }
                            else
                            {
                                Supprimer_Repertoire();
                            }
                            break;
                        }

                    case 3:
                        Supprimer_Repertoire();
                        break;
                }
            }
        }

        /// <summary>
        /// Asks for confirmation and, if given, deletes the selected element and its side files,
        /// then removes it from VideoElements. A type of 2 is deleted as a folder together with
        /// everything inside; every other type as a single file.
        /// </summary>
        public void Supprimer()
        {
            MediaPortal.GUI.Library.Log.Debug("[SMC] Menu_Contextuel.vb >> Execution de Supprimer()", "");

            var GUI_dialog = (MediaPortal.Dialogs.GUIDialogYesNo)MediaPortal.GUI.Library.GUIWindowManager.GetWindow((int)MediaPortal.GUI.Library.GUIWindow.Window.WINDOW_DIALOG_YES_NO);
            GUI_dialog.Reset();
            GUI_dialog.SetHeading("SUPPRESSION");
            GUI_dialog.SetLine(1, "VOULEZ VOUS VRAIMENT SUPPRIMER:");
            GUI_dialog.SetLine(2, Strings.UCase(_Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Nom));
            GUI_dialog.DoModal(MediaPortal.GUI.Library.GUIWindowManager.ActiveWindow);

            if (GUI_dialog.IsConfirmed)
            {
                if (Operators.ConditionalCompareObjectEqual(_Parent.SMC_Explorer.Selection_Type(), 2, false))
                {
                    Directory.Delete(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()), true);
                }
                else
                {
                    File.Delete(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()));
                }
                // The side files are named from the element's own path plus a suffix, so they are
                // removed one by one, each only if present.
                if (File.Exists(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin() + ".smc")))
                {
                    File.Delete(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin() + ".smc"));
                }
                if (File.Exists(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin() + ".j.smc")))
                {
                    File.Delete(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin() + ".j.smc"));
                }
                // Shifts every element after the selection down one place, overwriting the deleted
                // one. With UBound 4 and position 2, entries 3 and 4 are copied into 2 and 3. A
                // one-element array has UBound 0 and skips the shift.
                if (Information.UBound(_Parent.SMC_Explorer.VideoElements, 1) > 0)
                {

                    int INT_i = checked(Information.UBound(_Parent.SMC_Explorer.VideoElements, 1) - 1);
                    for (int BCL_i = _Parent.SMC_Explorer.INT_Fichier_PositionAbsolue; BCL_i <= INT_i; BCL_i = checked(BCL_i + 1))
                    {
                        ref Explorer.STRUC_VideoElement STR_Video = ref _Parent.SMC_Explorer.VideoElements[BCL_i];
                        STR_Video = _Parent.SMC_Explorer.VideoElements[checked(BCL_i + 1)];
                    }
                }

                // Utils.CopyArray keeps as many leading elements as fit in the new array, so
                // making it one shorter drops the now duplicated last entry. With UBound 4 the new
                // array has 4 elements; with UBound 0 it becomes empty.
                _Parent.SMC_Explorer.VideoElements = (Explorer.STRUC_VideoElement[])Utils.CopyArray(_Parent.SMC_Explorer.VideoElements, new Explorer.STRUC_VideoElement[checked(Information.UBound(_Parent.SMC_Explorer.VideoElements, 1) - 1 + 1)]);

                // The selection moves back one so it stays on an existing element once the list is
                // one shorter. At position 0 it stays at 0, which is then the element that
                // followed the deleted one. The cursor moves up one row only when the window is not
                // scrolled; otherwise the window moves back one, so it never reaches past the end.
                if (_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue > 0)
                {
                    if (_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue == _Parent.SMC_Explorer.INT_Fichier_PositionRelative)
                    {
                        _Parent.SMC_Explorer.INT_Fichier_PositionRelative = checked(_Parent.SMC_Explorer.INT_Fichier_PositionRelative - 1);
                    }
                    _Parent.SMC_Explorer.INT_Fichier_PositionAbsolue = checked(_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue - 1);
                }

                _Parent.SMC_Explorer.EXPLORER_Rafraichir();
            }
        }

        /// <summary>
        /// Same flow as Supprimer but always removes a folder, recursively, and changes the list
        /// only when the folder is confirmed gone.
        /// </summary>
        public void Supprimer_Repertoire()
        {
            MediaPortal.GUI.Library.Log.Debug("[SMC] Menu_Contextuel.vb >> Execution de Supprimer_Repertoire()", "");

            var GUI_dialog = (MediaPortal.Dialogs.GUIDialogYesNo)MediaPortal.GUI.Library.GUIWindowManager.GetWindow((int)MediaPortal.GUI.Library.GUIWindow.Window.WINDOW_DIALOG_YES_NO);
            GUI_dialog.Reset();
            GUI_dialog.SetHeading("SUPPRESSION");
            GUI_dialog.SetLine(1, "VOULEZ VOUS VRAIMENT SUPPRIMER:");
            GUI_dialog.SetLine(2, Strings.UCase(_Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Nom));
            GUI_dialog.DoModal(MediaPortal.GUI.Library.GUIWindowManager.ActiveWindow);

            if (GUI_dialog.IsConfirmed)
            {
                Directory.Delete(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()), true);

                // Side files and the list are touched only after checking that the folder no
                // longer exists, so a folder that is still on disk stays in the list.
                if (Directory.Exists(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin())) == false)
                {
                    if (File.Exists(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin() + ".smc")))
                    {
                        File.Delete(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin() + ".smc"));
                    }
                    if (File.Exists(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin() + ".j.smc")))
                    {
                        File.Delete(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin() + ".j.smc"));
                    }
                    if (Information.UBound(_Parent.SMC_Explorer.VideoElements, 1) > 0)
                    {

                        int INT_i = checked(Information.UBound(_Parent.SMC_Explorer.VideoElements, 1) - 1);
                        for (int BCL_i = _Parent.SMC_Explorer.INT_Fichier_PositionAbsolue; BCL_i <= INT_i; BCL_i = checked(BCL_i + 1))
                        {
                            ref Explorer.STRUC_VideoElement STR_Video = ref _Parent.SMC_Explorer.VideoElements[BCL_i];
                            STR_Video = _Parent.SMC_Explorer.VideoElements[checked(BCL_i + 1)];
                        }
                    }

                    _Parent.SMC_Explorer.VideoElements = (Explorer.STRUC_VideoElement[])Utils.CopyArray(_Parent.SMC_Explorer.VideoElements, new Explorer.STRUC_VideoElement[checked(Information.UBound(_Parent.SMC_Explorer.VideoElements, 1) - 1 + 1)]);

                    if (_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue > 0)
                    {
                        if (_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue == _Parent.SMC_Explorer.INT_Fichier_PositionRelative)
                        {
                            _Parent.SMC_Explorer.INT_Fichier_PositionRelative = checked(_Parent.SMC_Explorer.INT_Fichier_PositionRelative - 1);
                        }
                        _Parent.SMC_Explorer.INT_Fichier_PositionAbsolue = checked(_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue - 1);
                    }

                    _Parent.SMC_Explorer.EXPLORER_Rafraichir();
                }
            }
        }

        /// <summary>
        /// Asks for a new name on the virtual keyboard, pre-filled with the current name without
        /// extension, and renames the element, its side files, any matching entry in
        /// STR_Jaquettes_permanentes and the in-memory element.
        /// </summary>
        public void Renommer()
        {
            MediaPortal.GUI.Library.Log.Debug("[SMC] Menu_Contextuel.vb >> Execution de Renommer()", "");

            var GUI_input = (MediaPortal.Dialogs.VirtualKeyboard)MediaPortal.GUI.Library.GUIWindowManager.GetWindow((int)MediaPortal.GUI.Library.GUIWindow.Window.WINDOW_VIRTUAL_KEYBOARD);
            GUI_input.Reset();
            GUI_input.Text = Conversions.ToString(_Parent.SMC_Explorer.Selection_Nom_Sans_Extention());
            GUI_input.DoModal(MediaPortal.GUI.Library.GUIWindowManager.ActiveWindow);

            // Both tests are evaluated with a non-short-circuit &, and the rename goes ahead only
            // when the keyboard was confirmed and the text is not empty.
            if ((GUI_input.IsConfirmed & StringType.StrCmp(GUI_input.Text, "", false) != 0))
            {

                // Types below 3 are moved as folders. The new path keeps everything up to and
                // including the last path separator and adds the new name. For C:\Films\Old it gives
                // C:\Films\New.
                if (Operators.ConditionalCompareObjectLess(_Parent.SMC_Explorer.Selection_Type(), 3, false))
                {
                    Directory.Move(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()),
                   Strings.Left(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()), checked(Strings.InStrRev(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()), Path.DirectorySeparatorChar.ToString(), -1, Constants.vbBinaryCompare))) + GUI_input.Text);
                }
                else
                {
                    // Files keep their extension: the new name is the typed text followed by
                    // Selection_Extention.
                    File.Move(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()),
                    Conversions.ToString(Strings.Left(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()), checked(Strings.InStrRev(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()), Path.DirectorySeparatorChar.ToString(), -1, Constants.vbBinaryCompare))) + GUI_input.Text + _Parent.SMC_Explorer.Selection_Extention()));
                }

                // Each side file is renamed to the new full path plus the same suffix, so it stays
                // paired with the renamed element.
                if (File.Exists(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin() + ".smc")))
                {
                    File.Move(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin() + ".smc"),
                  Conversions.ToString(Operators.ConcatenateObject(Strings.Left(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()), checked(Strings.InStrRev(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()), Path.DirectorySeparatorChar.ToString(), -1, Constants.vbBinaryCompare))) + GUI_input.Text + _Parent.SMC_Explorer.Selection_Extention(), ".smc")));
                }
                if (File.Exists(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin() + ".j.smc")))
                {
                    File.Move(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin() + ".j.smc"),
                    Conversions.ToString(Operators.ConcatenateObject(Strings.Left(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()), checked(Strings.InStrRev(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()), Path.DirectorySeparatorChar.ToString(), -1, Constants.vbBinaryCompare))) + GUI_input.Text + _Parent.SMC_Explorer.Selection_Extention(), ".j.smc")));
                }

                // Any entry in STR_Jaquettes_permanentes equal to the old path is replaced by the
                // new path. This must run before Chemin is updated below, because the comparison
                // uses the element's old Chemin.
                int INT_i = Information.UBound(_Parent.SMC_Explorer.STR_Jaquettes_permanentes, 1);
                for (int BCL_i = 0; BCL_i <= INT_i; BCL_i = checked(BCL_i + 1))
                {
                    if (StringType.StrCmp(_Parent.SMC_Explorer.STR_Jaquettes_permanentes[BCL_i], _Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Chemin, false) == 0)
                    {
                        _Parent.SMC_Explorer.STR_Jaquettes_permanentes[BCL_i] = Conversions.ToString(Strings.Left(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()), checked(Strings.InStrRev(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()), Path.DirectorySeparatorChar.ToString(), -1, Constants.vbBinaryCompare))) + GUI_input.Text + _Parent.SMC_Explorer.Selection_Extention());
                    }
                }
                // The element's Nom and Chemin are updated last, so that every earlier step still
                // sees the old location.
                _Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Nom = Conversions.ToString(GUI_input.Text + _Parent.SMC_Explorer.Selection_Extention());
                _Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Chemin = Conversions.ToString(Strings.Left(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()), checked(Strings.InStrRev(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()), Path.DirectorySeparatorChar.ToString(), -1, Constants.vbBinaryCompare))) + GUI_input.Text + _Parent.SMC_Explorer.Selection_Extention());

                _Parent.SMC_Explorer.EXPLORER_Rafraichir();
            }
        }

        /// <summary>
        /// Offers a list of destination folders, moves the selected element and its side files into
        /// the chosen one, and then removes it from VideoElements the same way as Supprimer.
        /// </summary>
        public void Deplacer()
        {
            MediaPortal.GUI.Library.Log.Debug("[SMC] Menu_Contextuel.vb >> Execution de Deplacer()", "");

            var GUI_menu = (MediaPortal.Dialogs.GUIDialogMenu)MediaPortal.GUI.Library.GUIWindowManager.GetWindow((int)MediaPortal.GUI.Library.GUIWindow.Window.WINDOW_DIALOG_MENU);
            GUI_menu.Reset();
            GUI_menu.ShowQuickNumbers = false;
            GUI_menu.SetHeading("DEPLACER: " + _Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Nom);

            // TAB_Destinations and the menu labels are always added together, so the index of the
            // chosen label is also its target path in TAB_Destinations.
            string[] TAB_Destinations = new string[] {
        };

            // When the current folder is the root of the selected source, the targets are the
            // other configured sources. Otherwise they are the parent folder and its other
            // subfolders. The subfolders of the current folder are added in both cases.
            if (StringType.StrCmp(_Parent.SMC_Configuration.Video[_Parent.SMC_Explorer.INT_Source_Selection].Chemin, _Parent.SMC_Explorer.STR_Repertoire_Courant, false) == 0)
            {
                int INT_i = Information.UBound(_Parent.SMC_Configuration.Video, 1);
                for (int BCL_i = 0; BCL_i <= INT_i; BCL_i = checked(BCL_i + 1))
                {
                    if (StringType.StrCmp(_Parent.SMC_Configuration.Video[BCL_i].Chemin, _Parent.SMC_Explorer.STR_Repertoire_Courant, false) != 0)
                    {
                        // Grows the array by one for each destination. Starting empty, UBound is
                        // -1, so the first call gives length 1, the next length 2, and so on.
                        TAB_Destinations = (string[])Utils.CopyArray(TAB_Destinations, new string[checked(Information.UBound(TAB_Destinations, 1) + 1 + 1)]);
                        TAB_Destinations[Information.UBound(TAB_Destinations, 1)] = _Parent.SMC_Configuration.Video[BCL_i].Chemin;
                        GUI_menu.Add(@"..\" + _Parent.SMC_Configuration.Video[BCL_i].Nom);
                    }
                }
            }

            else
            {
                string STR_Repertoire;


                // The parent folder is the current path cut at its last path separator. For
                // C:\Films\Action that is C:\Films.
                STR_Repertoire = Strings.Left(_Parent.SMC_Explorer.STR_Repertoire_Courant, checked(Strings.InStrRev(_Parent.SMC_Explorer.STR_Repertoire_Courant, Path.DirectorySeparatorChar.ToString(), -1, Constants.vbBinaryCompare) - 1));

                // A parent that is a drive root comes out as "C:" from the cut above, so a
                // separator is added to make "C:\" a usable folder path.
                if (StringType.StrCmp(Strings.Right(STR_Repertoire, 1), ":", false) == 0)
                {
                    STR_Repertoire = STR_Repertoire + @"\";
                }

                TAB_Destinations = (string[])Utils.CopyArray(TAB_Destinations, new string[checked(Information.UBound(TAB_Destinations, 1) + 1 + 1)]);
                TAB_Destinations[Information.UBound(TAB_Destinations, 1)] = STR_Repertoire;
                GUI_menu.Add(@"..\");

                DirectoryInfo Objet_Repertoire_Parent = new DirectoryInfo(STR_Repertoire);
                foreach (DirectoryInfo Objet_Repertoire_Voisin in Objet_Repertoire_Parent.GetDirectories())
                {

                    // Folders that contain a VIDEO_TS subfolder are skipped, as is the current
                    // folder itself, which would otherwise appear among its own siblings.
                    if ((Directory.Exists(Objet_Repertoire_Voisin.FullName + @"\VIDEO_TS") == false) & (StringType.StrCmp(Objet_Repertoire_Voisin.FullName, _Parent.SMC_Explorer.STR_Repertoire_Courant, false) != 0))
                    {
                        TAB_Destinations = (string[])Utils.CopyArray(TAB_Destinations, new string[checked(Information.UBound(TAB_Destinations, 1) + 1 + 1)]);
                        TAB_Destinations[Information.UBound(TAB_Destinations, 1)] = Objet_Repertoire_Voisin.FullName;
                        GUI_menu.Add(@"..\" + Objet_Repertoire_Voisin.Name);
                    }
                }
            }

            // Subfolders of the current folder are listed by plain name, after any "..\" entries,
            // again leaving out those with a VIDEO_TS subfolder.
            DirectoryInfo Objet_Repertoire_Courant = new DirectoryInfo(_Parent.SMC_Explorer.STR_Repertoire_Courant);
            foreach (DirectoryInfo Objet_Sous_Repertoire in Objet_Repertoire_Courant.GetDirectories())
            {
                if (!Directory.Exists(Objet_Sous_Repertoire.FullName + @"\VIDEO_TS"))
                {
                    TAB_Destinations = (string[])Utils.CopyArray(TAB_Destinations, new string[checked(Information.UBound(TAB_Destinations, 1) + 1 + 1)]);
                    TAB_Destinations[Information.UBound(TAB_Destinations, 1)] = Objet_Sous_Repertoire.FullName;
                    GUI_menu.Add(Objet_Sous_Repertoire.Name);
                }
            }
            GUI_menu.DoModal(MediaPortal.GUI.Library.GUIWindowManager.ActiveWindow);

            // Only a label index of zero or more is used to index TAB_Destinations; anything else
            // moves nothing.
            if (GUI_menu.SelectedLabel >= 0)
            {
                // A type of 2 is moved as a folder, any other type as a file; either way it keeps
                // its Nom under the chosen destination.
                if (Operators.ConditionalCompareObjectEqual(_Parent.SMC_Explorer.Selection_Type(), 2, false))
                {
                    Directory.Move(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()), TAB_Destinations[GUI_menu.SelectedLabel] + @"\" + _Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Nom);
                }
                else
                {
                    File.Move(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()), TAB_Destinations[GUI_menu.SelectedLabel] + @"\" + _Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Nom);
                }

                if (File.Exists(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin() + ".smc")))
                {
                    File.Move(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin() + ".smc"), TAB_Destinations[GUI_menu.SelectedLabel] + @"\" + _Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Nom + ".smc");
                }
                if (File.Exists(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin() + ".j.smc")))
                {
                    File.Move(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin() + ".j.smc"), TAB_Destinations[GUI_menu.SelectedLabel] + @"\" + _Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Nom + ".j.smc");
                }

                // The moved element no longer belongs to the current folder, so it is removed from
                // the list with the same shift, shrink and position step as in Supprimer.
                if (Information.UBound(_Parent.SMC_Explorer.VideoElements, 1) > 0)
                {

                    int INT_i = checked(Information.UBound(_Parent.SMC_Explorer.VideoElements, 1) - 1);
                    for (int BCL_i = _Parent.SMC_Explorer.INT_Fichier_PositionAbsolue; BCL_i <= INT_i; BCL_i = checked(BCL_i + 1))
                    {
                        ref Explorer.STRUC_VideoElement STR_Video = ref _Parent.SMC_Explorer.VideoElements[BCL_i];
                        STR_Video = _Parent.SMC_Explorer.VideoElements[checked(BCL_i + 1)];
                    }
                }

                _Parent.SMC_Explorer.VideoElements = (Explorer.STRUC_VideoElement[])Utils.CopyArray(_Parent.SMC_Explorer.VideoElements, new Explorer.STRUC_VideoElement[checked(Information.UBound(_Parent.SMC_Explorer.VideoElements, 1) - 1 + 1)]);

                if (_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue > 0)
                {
                    if (_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue == _Parent.SMC_Explorer.INT_Fichier_PositionRelative)
                    {
                        _Parent.SMC_Explorer.INT_Fichier_PositionRelative = checked(_Parent.SMC_Explorer.INT_Fichier_PositionRelative - 1);
                    }
                    _Parent.SMC_Explorer.INT_Fichier_PositionAbsolue = checked(_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue - 1);
                }

                _Parent.SMC_Explorer.EXPLORER_Rafraichir();
            }
        }
    }
}
