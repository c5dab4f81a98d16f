/*
 * Holds the entries of the plugin's 15-row browser and keeps the skin controls in step with them.
 * ACTION_Source fills VideoElements with the configured sources. ACTION_SelectionnerRepertoire
 * fills it with a folder's subfolders and matching files, reading each one's state from a ".smc"
 * file beside it through the parent's Gestion_XML. ACTION_Bas and ACTION_Haut move the selection,
 * and all of these end in EXPLORER_Rafraichir. That method redraws the rows, arrows, cursor, title
 * and synopsis, then starts a background worker that picks the cover image. The worker reads
 * VideoElements and the selection indexes while other calls may replace them, and it keeps
 * STR_Jaquettes_permanentes from one run to the next.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.IO;
using MediaPortal.Dialogs;
using MediaPortal.GUI.Library;
using System.ComponentModel;

namespace SMC
{

    public class Explorer
    {
        private Plugin _Parent;

        /// <summary>
        /// -1 while the list shows the configured sources. Otherwise it is the index of the source
        /// picked from that list; it is set only when leaving that view.
        /// </summary>
        public int INT_Source_Selection;
        /// <summary>
        /// Row of the cursor inside the 15-row window, from 0 to 14. The first visible row shows
        /// entry INT_Fichier_PositionAbsolue minus this value.
        /// </summary>
        public int INT_Fichier_PositionRelative;
        /// <summary>
        /// Index in VideoElements of the selected entry. It is 0 on an empty list, so any read
        /// through it needs at least one entry.
        /// </summary>
        public int INT_Fichier_PositionAbsolue;
        /// <summary>
        /// Folder being listed. A drive root always ends in ":\", because
        /// ACTION_SelectionnerRepertoire appends the backslash.
        /// </summary>
        public string STR_Repertoire_Courant;
        // Declaration de la structure video
        public struct STRUC_VideoElement
        {
            public string Nom;
            public string Chemin;
            public int Type; // 0 source / 1 -> Repertoire / 2-> DVD VideoManager / 3-> DVD sans VideoManager / 4-> DivX
            public int Vu; // 0 -> pas encore vu / 1 -> En cours / 2 -> Vu
            public string Synopsis;
            /// <summary>
            /// Position and Duree hold numbers as text, "-1" when nothing is stored, matching the
            /// defaults of Gestion_XML.LireElements.
            /// </summary>
            public string Position;
            public string DVDPosition;
            public string Duree;
        }
        /// <summary>
        /// Entries in display order, grown one slot at a time with CopyArray. It is an empty array
        /// rather than null when nothing is listed, since every bounds test goes through UBound.
        /// </summary>
        public STRUC_VideoElement[] VideoElements;

        /// <summary>
        /// Folder paths whose ".j.smc" cover stays on screen while browsing beneath them. It
        /// survives between worker runs and is pruned at the start of each one.
        /// </summary>
        public string[] STR_Jaquettes_permanentes;
        private BackgroundWorker _BCK_WORKER_Jaquette;

        /// <summary>
        /// Replacing the worker moves the DoWork handler from the old instance to the new one, so
        /// exactly one subscription exists. Because the setter is Synchronized, two assignments
        /// cannot interleave on the same Explorer.
        /// </summary>
        public virtual BackgroundWorker BCK_WORKER_Jaquette
        {
            get
            {
                return _BCK_WORKER_Jaquette;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                DoWorkEventHandler obj = BCK_WORKER_Jaquette_DoWork;
                if (_BCK_WORKER_Jaquette != null)
                {
                    _BCK_WORKER_Jaquette.DoWork -= obj;
                }
                _BCK_WORKER_Jaquette = value;
                if (_BCK_WORKER_Jaquette != null)
                {
                    _BCK_WORKER_Jaquette.DoWork += obj;
                }
            }
        }

        /// <summary>
        /// The constructor builds the worker before filling the list, because ACTION_Source already
        /// refreshes the display and so starts that worker.
        /// </summary>
        public Explorer(Plugin CLASS_Param1)
        {
            _Parent = CLASS_Param1;

            // Assigning through the property rather than the field is what attaches
            // BCK_WORKER_Jaquette_DoWork.
            BCK_WORKER_Jaquette = new BackgroundWorker();

            BCK_WORKER_Jaquette.WorkerReportsProgress = true;
            BCK_WORKER_Jaquette.WorkerSupportsCancellation = true;


            // Set before ACTION_Source, whose refresh starts the worker that reads this array.
            STR_Jaquettes_permanentes = new string[0];
            // On initialise l'explorateur
            ACTION_Source();
            EXPLORER_Rafraichir();


        }

        // Thread BCK_WORKER_Jaquette
        private void BCK_WORKER_Jaquette_DoWork(object sender, DoWorkEventArgs e)
        {
            string STR_Local_Position;

            string STR_JaquetteAAfficher;
            // Starts empty so the loop always runs at least once for a non-empty list.
            var STR_CheminEnCours_temp = "";
            var I = 0;
            var J = 0;
            // Each pass handles the selection as it stands. The loop repeats when the selection
            // changed during the pass, because EXPLORER_Rafraichir does not restart a busy worker.
            // A selection change made while the worker is running is therefore picked up here
            // instead of being lost.
            Log.Debug("[SMC] Explorer.vb >> Execution de BCK_WORKER_Jaquette_DoWork()", "");

            // Reads the shared selection with no lock; an empty list has no selection and no cover.
            while (Information.UBound(VideoElements, 1) >= 0 && Operators.CompareString(STR_CheminEnCours_temp, VideoElements[INT_Fichier_PositionAbsolue].Chemin, false) != 0)
            {
                STR_CheminEnCours_temp = VideoElements[INT_Fichier_PositionAbsolue].Chemin;

                STR_Local_Position = STR_CheminEnCours_temp;

                if (Information.UBound(STR_Jaquettes_permanentes, 1) >= 0)
                {
                    // Drops the permanent covers whose folder is neither the current path nor holds
                    // it, so a cover only applies while browsing inside its folder. The loop runs
                    // from the end, so a drop moves no entry still to be tested.
                    for (I = Information.UBound(STR_Jaquettes_permanentes, 1); I >= 0; I--)
                    {
                        // Example: a kept entry "C:\Films" with the current path
                        // "C:\Films\Action\x.avi" compares "C:\Films\" against the first 9
                        // characters, "C:\Films\", and stays. A current path of "C:\Filmsx" gives
                        // "C:\Filmsx", so the entry is dropped. The appended separator is what
                        // stops a mere name prefix from matching.
                        if (Operators.CompareString(STR_Jaquettes_permanentes[I] + Path.DirectorySeparatorChar, Strings.Left(STR_Local_Position + Path.DirectorySeparatorChar, Strings.Len(STR_Jaquettes_permanentes[I]) + 1), false) != 0)
                        {
                            if (I < Information.UBound(STR_Jaquettes_permanentes, 1))
                            {
                                // Shifts the later entries down one slot over the dropped one. The
                                // resize below then cuts the last slot; when the dropped entry is
                                // already last, the resize alone removes it.
                                System.Array.Copy(STR_Jaquettes_permanentes, I + 1, STR_Jaquettes_permanentes, I, checked(STR_Jaquettes_permanentes.Length - I - 1));
                            }
                            STR_Jaquettes_permanentes = (string[])Utils.CopyArray(STR_Jaquettes_permanentes, new string[checked(Information.UBound(STR_Jaquettes_permanentes, 1) - 1 + 1)]);
                        }
                    }
                }
                else
                {
                    STR_Jaquettes_permanentes = new string[0];
                }

                // Si une jaquette spécifique existe
                if (File.Exists(STR_Local_Position + ".j.smc"))
                {
                    // Set when the current path is already recorded, so a folder is never stored
                    // twice.
                    var VAR_PermanentTemp = default(bool);
                    for (J = 0; J <= Information.UBound(STR_Jaquettes_permanentes, 1); J++)
                    {
                        if (Operators.CompareString(STR_Jaquettes_permanentes[J], STR_Local_Position, false) == 0)
                        {
                            VAR_PermanentTemp = true;
                        }
                    }
                    // Only sources and plain folders (Type 0 or 1) become permanent covers. A DVD
                    // folder or a video file shows its own cover without affecting deeper
                    // browsing.
                    if (VideoElements[INT_Fichier_PositionAbsolue].Type <= 1 & VAR_PermanentTemp == false)
                    {
                        STR_Jaquettes_permanentes = (string[])Utils.CopyArray(STR_Jaquettes_permanentes, new string[checked(Information.UBound(STR_Jaquettes_permanentes, 1) + 1 + 1)]);
                        // The new path goes at the end, so deeper folders come after the folders
                        // above them.
                        STR_Jaquettes_permanentes[Information.UBound(STR_Jaquettes_permanentes, 1)] = STR_Local_Position;
                    }
                    // A cover belonging to the entry itself always wins over any inherited folder
                    // cover.
                    _Parent.SKINIMG_Jaquette.SetFileName(STR_Local_Position + ".j.smc");
                }
                else
                {
                    // Sinon on vérifie si une jaquette permanente existe
                    STR_JaquetteAAfficher = "";
                    if (Information.UBound(STR_Jaquettes_permanentes, 1) >= 0)
                    {
                        for (I = 0; I <= Information.UBound(STR_Jaquettes_permanentes, 1); I++)
                        {
                            // Same prefix test as the pruning step. Every match overwrites the
                            // previous one, so the last matching entry in the list is the one
                            // shown.
                            if (Operators.CompareString(Strings.Left(STR_Local_Position + Path.DirectorySeparatorChar, Strings.Len(STR_Jaquettes_permanentes[I]) + 1), STR_Jaquettes_permanentes[I] + Path.DirectorySeparatorChar, false) == 0)
                            {
                                STR_JaquetteAAfficher = STR_Jaquettes_permanentes[I] + ".j.smc";
                            }
                        }
                    }

                    // An empty name clears the image when no folder cover applies.
                    _Parent.SKINIMG_Jaquette.SetFileName(STR_JaquetteAAfficher);
                }
            }
        }

        // Fonction rafraichir l'affichage de l'explorateur
        public void EXPLORER_Rafraichir()
        {
            // Redraws all 15 rows from the window that starts at INT_Fichier_PositionAbsolue minus
            // INT_Fichier_PositionRelative. For example, with Absolue 20 and Relative 14, the rows
            // show entries 6 to 20. It then updates the arrows, cursor, title and synopsis, and
            // starts the cover worker.
            string STR_Affichage;
            int I;
            Log.Debug("[SMC] Explorer.vb >> Execution de EXPLORER_Rafraichir()", "");

            // Ligne de séparation du haut
            if (Information.UBound(VideoElements, 1) == -1)
            {
                // Separator 0 sits above the first row. Separator I + 1 follows row I, so a row
                // and its separator are shown or hidden together.
                _Parent.SMC_Skin.SKINIMG_Separateur_Visible(0, false);
            }
            else
            {
                _Parent.SMC_Skin.SKINIMG_Separateur_Visible(0, true);
            }

            for (I = 0; I <= 14; I++)
            {
                // SI l'element de définit pas, effacement du contenu
                if (I <= Information.UBound(VideoElements, 1))
                {
                    _Parent.SMC_Skin.SKINIMG_Separateur_Visible(checked(I + 1), true);

                    STR_Affichage = VideoElements[checked(I + INT_Fichier_PositionAbsolue - INT_Fichier_PositionRelative)].Nom;

                    if (VideoElements[checked(I + INT_Fichier_PositionAbsolue - INT_Fichier_PositionRelative)].Type > 2)
                    {
                        // Types 3 and 4 are files, whose names always contain a dot because the
                        // listing filter demands an extension. "movie.avi" gives InStrRev 6, so
                        // Left keeps 5 characters, "movie".
                        STR_Affichage = Strings.Left(STR_Affichage, checked(Strings.InStrRev(STR_Affichage, ".", -1, CompareMethod.Binary) - 1));
                    }
                    switch (VideoElements[checked(I + INT_Fichier_PositionAbsolue - INT_Fichier_PositionRelative)].Vu)
                    {
                        case 0:
                            {
                                // Pas encore vu
                                _Parent.SMC_Skin.SKINLBL_Texte_Label(I, "&HEEAAAAAA", STR_Affichage);
                                _Parent.SMC_Skin.SKINIMG_Vu_Setfilename(I, "");
                                break;
                            }

                        case 1:
                            {
                                // En cours
                                _Parent.SMC_Skin.SKINLBL_Texte_Label(I, "&HAAAAAAAA", STR_Affichage);
                                _Parent.SMC_Skin.SKINIMG_Vu_Setfilename(I, "SMC\\en_cours.png");
                                break;
                            }

                        case 2:
                            {
                                // Vu
                                _Parent.SMC_Skin.SKINLBL_Texte_Label(I, "&HAA707070", STR_Affichage);
                                _Parent.SMC_Skin.SKINIMG_Vu_Setfilename(I, "SMC\\vu.png");
                                break;
                            }
                    }
                    switch (VideoElements[checked(I + INT_Fichier_PositionAbsolue - INT_Fichier_PositionRelative)].Type)
                    {
                        case 0:
                            // Rien
                            _Parent.SMC_Skin.SKINIMG_Type_Setfilename(I, "");
                            break;

                        case 1:
                            // Repertoire
                            _Parent.SMC_Skin.SKINIMG_Type_Setfilename(I, "SMC\\repertoire.png");
                            break;

                        case 2:
                            // VideoManager
                            _Parent.SMC_Skin.SKINIMG_Type_Setfilename(I, "SMC\\dvd.png");
                            break;

                        case 3:
                            // Sans videomanager
                            _Parent.SMC_Skin.SKINIMG_Type_Setfilename(I, "SMC\\dvd.png");
                            break;

                        case 4:
                            // Divx
                            _Parent.SMC_Skin.SKINIMG_Type_Setfilename(I, "SMC\\divx.png");
                            break;
                    }
                }
                else
                {
                    // Element indef
                    _Parent.SMC_Skin.SKINIMG_Separateur_Visible(checked(I + 1), false);
                    // Rows past the end of the list are blanked so that entries from a longer
                    // previous list do not remain.
                    _Parent.SMC_Skin.SKINLBL_Texte_Label(I, "&H00000000", "");
                    _Parent.SMC_Skin.SKINIMG_Vu_Setfilename(I, "");
                    _Parent.SMC_Skin.SKINIMG_Type_Setfilename(I, "");
                }
            }

            // Pas haut
            if (INT_Fichier_PositionAbsolue != INT_Fichier_PositionRelative)
            {
                // The up arrow shows when the window starts after entry 0, meaning entries are
                // hidden above.
                _Parent.SKINIMG_Page_Haut.Visible = true;
            }
            else
            {
                _Parent.SKINIMG_Page_Haut.Visible = false;
            }

            // Pas bas
            if (checked(INT_Fichier_PositionAbsolue - INT_Fichier_PositionRelative + 15) <= Information.UBound(VideoElements, 1))
            {
                _Parent.SKINIMG_Page_Bas.Visible = true;
            }
            else
            {
                _Parent.SKINIMG_Page_Bas.Visible = false;
            }

            // Position du curseur
            _Parent.SKINIMG_Curseur.YPosition = checked((int)Math.Round((82 + INT_Fichier_PositionRelative * 40) * _Parent.SKINIMG_Fond_Ecran.Height / 720d));

            // Titre
            if (INT_Source_Selection == -1)
            {
                _Parent.SKINLBL_Titre.Label = "Home";
            }
            else if (Operators.CompareString(Strings.Right(STR_Repertoire_Courant, 2), ":\\", false) == 0)
            {
                // A drive root such as "D:\" is titled with its letter alone, "D".
                _Parent.SKINLBL_Titre.Label = Strings.Left(STR_Repertoire_Courant, 1);
            }
            else
            {
                // Otherwise the title is the last path segment: "C:\Films\Action" gives "Action".
                _Parent.SKINLBL_Titre.Label = Strings.Mid(STR_Repertoire_Courant, checked(Strings.InStrRev(STR_Repertoire_Courant, Path.DirectorySeparatorChar.ToString(), -1, CompareMethod.Binary) + 1));
            }

            // Synopsis
            if (Information.UBound(VideoElements, 1) > -1)
            {
                _Parent.SKINTXT_Synopsis.Label = VideoElements[INT_Fichier_PositionAbsolue].Synopsis;
            }
            else
            {
                // With an empty list the worker's loop does nothing, so the cover is cleared here
                // instead.
                _Parent.SKINTXT_Synopsis.Label = "";
                _Parent.SKINIMG_Jaquette.SetFileName("");
            }

            // Jaquette
            if (!BCK_WORKER_Jaquette.IsBusy)
            {
                // When the worker is already running it is not restarted. Its loop sees the new
                // selection once its current pass ends.
                BCK_WORKER_Jaquette.RunWorkerAsync();
            }

        }

        // Fonction pour descendre la selection dans l'explorateur
        public void ACTION_Bas()
        {
            Log.Debug("[SMC] Explorer.vb >> Execution de ACTION_Bas()", "");

            // Selection
            if (INT_Fichier_PositionAbsolue < Information.UBound(VideoElements, 1))
            {
                INT_Fichier_PositionAbsolue = checked(INT_Fichier_PositionAbsolue + 1);
                if (INT_Fichier_PositionRelative < 14)
                {
                    // The cursor row stops at 14. After that the window scrolls by one entry while
                    // the cursor stays on the last row.
                    INT_Fichier_PositionRelative = checked(INT_Fichier_PositionRelative + 1);
                }
            }
            EXPLORER_Rafraichir();
        }

        // Fonction pour monter la selection dans l'explorateur
        public void ACTION_Haut()
        {
            Log.Debug("[SMC] Explorer.vb >> Execution de ACTION_Haut()", "");

            // Selection
            if (INT_Fichier_PositionAbsolue > 0)
            {
                INT_Fichier_PositionAbsolue = checked(INT_Fichier_PositionAbsolue - 1);
                // At row 0 the cursor stays on the top row and the window scrolls up instead.
                if (INT_Fichier_PositionRelative > 0)
                {
                    INT_Fichier_PositionRelative = checked(INT_Fichier_PositionRelative - 1);
                }
            }
            EXPLORER_Rafraichir();
        }

        // Fonction pour afficher la source
        public void ACTION_Source()
        {
            // Replaces the list with the configured sources, each with the defaults of an unseen
            // entry, and returns the cursor to the top. Setting INT_Source_Selection to -1 marks
            // this view, which gives the title "Home" and lets the next folder opening record
            // which source was chosen.
            Log.Debug("[SMC] Explorer.vb >> Execution de ACTION_Source()", "");

            // Source
            INT_Source_Selection = -1;
            VideoElements = new STRUC_VideoElement[0];
            foreach (Configuration.STRUC_Videoparam CLASS_Source_Item in _Parent.SMC_Configuration.Video)
            {

                VideoElements = (STRUC_VideoElement[])Utils.CopyArray(VideoElements, new STRUC_VideoElement[checked(Information.UBound(VideoElements, 1) + 1 + 1)]);
                VideoElements[Information.UBound(VideoElements, 1)].Nom = CLASS_Source_Item.Nom;
                VideoElements[Information.UBound(VideoElements, 1)].Chemin = CLASS_Source_Item.Chemin;
                VideoElements[Information.UBound(VideoElements, 1)].Vu = 0;
                VideoElements[Information.UBound(VideoElements, 1)].Type = 0;
                VideoElements[Information.UBound(VideoElements, 1)].Synopsis = "";
                VideoElements[Information.UBound(VideoElements, 1)].Position = Conversions.ToString(-1);
                VideoElements[Information.UBound(VideoElements, 1)].DVDPosition = "";
                VideoElements[Information.UBound(VideoElements, 1)].Duree = Conversions.ToString(-1);
            }

            // Position
            INT_Fichier_PositionRelative = 0;
            INT_Fichier_PositionAbsolue = 0;
            EXPLORER_Rafraichir();
        }

        // Fonction pour afficher un repertoire donné
        public void ACTION_SelectionnerRepertoire(string STR_Param1)
        {
            // Lists the folder STR_Param1 as its subfolders followed by the files whose extension
            // is in the configured lists, then sorts them by name and refreshes. When the folder
            // just left appears in the new list, as after going up a level, the cursor lands on
            // it. An unreadable or missing folder gives an empty list.
            Log.Debug("[SMC] Explorer.vb >> Execution de ACTION_SelectionnerRepertoire()", "");

            var BOOL_CanRead = default(bool);
            string Local_STR_RepertoireCourantTemp;
            int I;
            int J;

            // The previous folder is saved before being overwritten, so the cursor can be put back
            // on it further down.
            Local_STR_RepertoireCourantTemp = STR_Repertoire_Courant;
            STR_Repertoire_Courant = STR_Param1;
            // "D:" becomes "D:\". That makes the title test in EXPLORER_Rafraichir recognise a
            // drive root.
            if (Operators.CompareString(Strings.Right(STR_Repertoire_Courant, 1), ":", false) == 0)
            {
                STR_Repertoire_Courant += "\\";
            }
            if (INT_Source_Selection == -1)
            {
                // Only the first step out of the source list records the source index. Deeper
                // folders keep that value.
                INT_Source_Selection = INT_Fichier_PositionAbsolue;
            }
            VideoElements = new STRUC_VideoElement[0];
            INT_Fichier_PositionRelative = 0;
            INT_Fichier_PositionAbsolue = 0;
            var Objet_Repertoire = new DirectoryInfo(STR_Repertoire_Courant);
            BOOL_CanRead = true;
            try
            {
                // Trial read only: any exception, such as denied access or a missing folder,
                // leaves BOOL_CanRead false and the list empty.
                Objet_Repertoire.GetFiles();
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                BOOL_CanRead = false;
                ProjectData.ClearProjectError();
            }
            if (BOOL_CanRead == true)
            {
                foreach (DirectoryInfo Objet_Repertoire_Item in Objet_Repertoire.GetDirectories())
                {
                    VideoElements = (STRUC_VideoElement[])Utils.CopyArray(VideoElements, new STRUC_VideoElement[checked(Information.UBound(VideoElements, 1) + 1 + 1)]);
                    VideoElements[Information.UBound(VideoElements, 1)].Nom = Objet_Repertoire_Item.Name;
                    VideoElements[Information.UBound(VideoElements, 1)].Chemin = Objet_Repertoire_Item.FullName;
                    // A subfolder holding "VIDEO_TS" is treated as a DVD, Type 2. Its state comes
                    // from "<folder>.smc", which sits beside the folder rather than inside it.
                    if (Directory.Exists(Objet_Repertoire_Item.FullName + "\\VIDEO_TS"))
                    {
                        VideoElements[Information.UBound(VideoElements, 1)].Type = 2;
                        Gestion_XML.STRUC_XML_smc STRUC_XML_Local = (Gestion_XML.STRUC_XML_smc)_Parent.SMC_Gestion_XML.LireElements(Objet_Repertoire_Item.FullName + ".smc");
                        VideoElements[Information.UBound(VideoElements, 1)].Vu = STRUC_XML_Local.Vu;
                        VideoElements[Information.UBound(VideoElements, 1)].Synopsis = STRUC_XML_Local.Synopsis;
                        VideoElements[Information.UBound(VideoElements, 1)].Position = Conversions.ToString(STRUC_XML_Local.Position);
                        VideoElements[Information.UBound(VideoElements, 1)].DVDPosition = STRUC_XML_Local.DVDPosition;
                        VideoElements[Information.UBound(VideoElements, 1)].Duree = Conversions.ToString(STRUC_XML_Local.Duree);
                    }
                    else
                    {
                        // Other subfolders get the same defaults as sources, with Type 1.
                        VideoElements[Information.UBound(VideoElements, 1)].Type = 1;
                        VideoElements[Information.UBound(VideoElements, 1)].Vu = 0;
                        VideoElements[Information.UBound(VideoElements, 1)].Synopsis = "";
                        VideoElements[Information.UBound(VideoElements, 1)].Position = Conversions.ToString(-1);
                        VideoElements[Information.UBound(VideoElements, 1)].DVDPosition = "";
                        VideoElements[Information.UBound(VideoElements, 1)].Duree = Conversions.ToString(-1);
                    }
                }


                foreach (FileInfo Objet_Fichier_Item in Objet_Repertoire.GetFiles())
                {
                    // The extension must be a whole entry of the comma-separated extension lists,
                    // case-insensitive, so ".av" does not pass for ".avi".
                    if (Operators.CompareString(Objet_Fichier_Item.Extension, "", false) != 0 && Strings.InStr(Strings.LCase("," + _Parent.SMC_Configuration.Iso_Extentions + "," + _Parent.SMC_Configuration.Video_Extentions + ","), Strings.LCase("," + Objet_Fichier_Item.Extension + ","), CompareMethod.Binary) != 0)
                    {
                        VideoElements = (STRUC_VideoElement[])Utils.CopyArray(VideoElements, new STRUC_VideoElement[checked(Information.UBound(VideoElements, 1) + 1 + 1)]);
                        VideoElements[Information.UBound(VideoElements, 1)].Nom = Objet_Fichier_Item.Name;
                        VideoElements[Information.UBound(VideoElements, 1)].Chemin = Objet_Fichier_Item.FullName;
                        // The outer test ensures at least one list matches. If an extension is in
                        // both lists, the video check runs second, so Type 4 wins over 3.
                        if (Strings.InStr(Strings.LCase("," + _Parent.SMC_Configuration.Iso_Extentions + ","), Strings.LCase("," + Objet_Fichier_Item.Extension + ","), CompareMethod.Binary) != 0)
                        {
                            VideoElements[Information.UBound(VideoElements, 1)].Type = 3;
                        }
                        if (Strings.InStr(Strings.LCase("," + _Parent.SMC_Configuration.Video_Extentions + ","), Strings.LCase("," + Objet_Fichier_Item.Extension + ","), CompareMethod.Binary) != 0)
                        {
                            VideoElements[Information.UBound(VideoElements, 1)].Type = 4;
                        }
                        Gestion_XML.STRUC_XML_smc STRUC_XML_Local = (Gestion_XML.STRUC_XML_smc)_Parent.SMC_Gestion_XML.LireElements(Objet_Fichier_Item.FullName + ".smc");
                        VideoElements[Information.UBound(VideoElements, 1)].Vu = STRUC_XML_Local.Vu;
                        VideoElements[Information.UBound(VideoElements, 1)].Synopsis = STRUC_XML_Local.Synopsis;
                        VideoElements[Information.UBound(VideoElements, 1)].Position = Conversions.ToString(STRUC_XML_Local.Position);
                        VideoElements[Information.UBound(VideoElements, 1)].DVDPosition = STRUC_XML_Local.DVDPosition;
                        VideoElements[Information.UBound(VideoElements, 1)].Duree = Conversions.ToString(STRUC_XML_Local.Duree);
                    }
                }
            }
            if (Information.UBound(VideoElements, 1) > -1)
            {
                for (I = 0; I <= Information.UBound(VideoElements, 1); I++)
                {
                    for (J = 0; J <= Information.UBound(VideoElements, 1); J++)
                    {
                        if (string.Compare(Strings.UCase(VideoElements[I].Nom), Strings.UCase(VideoElements[J].Nom)) < 0)
                        {
                            var STRUC_VideoElement_TEMP = new STRUC_VideoElement();
                            STRUC_VideoElement_TEMP.Nom = VideoElements[I].Nom;
                            STRUC_VideoElement_TEMP.Chemin = VideoElements[I].Chemin;
                            STRUC_VideoElement_TEMP.Type = VideoElements[I].Type;
                            STRUC_VideoElement_TEMP.Vu = VideoElements[I].Vu;
                            STRUC_VideoElement_TEMP.Synopsis = VideoElements[I].Synopsis;
                            STRUC_VideoElement_TEMP.Position = VideoElements[I].Position;
                            STRUC_VideoElement_TEMP.DVDPosition = VideoElements[I].DVDPosition;
                            STRUC_VideoElement_TEMP.Duree = VideoElements[I].Duree;
                            VideoElements[I].Nom = VideoElements[J].Nom;
                            VideoElements[I].Chemin = VideoElements[J].Chemin;
                            VideoElements[I].Type = VideoElements[J].Type;
                            VideoElements[I].Vu = VideoElements[J].Vu;
                            VideoElements[I].Synopsis = VideoElements[J].Synopsis;
                            VideoElements[I].Position = VideoElements[J].Position;
                            VideoElements[I].DVDPosition = VideoElements[J].DVDPosition;
                            VideoElements[I].Duree = VideoElements[J].Duree;
                            VideoElements[J].Nom = STRUC_VideoElement_TEMP.Nom;
                            VideoElements[J].Chemin = STRUC_VideoElement_TEMP.Chemin;
                            VideoElements[J].Type = STRUC_VideoElement_TEMP.Type;
                            VideoElements[J].Vu = STRUC_VideoElement_TEMP.Vu;
                            VideoElements[J].Synopsis = STRUC_VideoElement_TEMP.Synopsis;
                            VideoElements[J].Position = STRUC_VideoElement_TEMP.Position;
                            VideoElements[J].DVDPosition = STRUC_VideoElement_TEMP.DVDPosition;
                            VideoElements[J].Duree = STRUC_VideoElement_TEMP.Duree;
                        }
                    }
                }

                // Position
                // After going up, the cursor is put back on the folder just left; a window of 15
                // rows puts it on the last row when its index is above 14.
                for (I = 0; I <= Information.UBound(VideoElements, 1); I++)
                {
                    // When no entry matches, as after opening a subfolder, the cursor stays on
                    // entry 0 set earlier.
                    if (Operators.CompareString(VideoElements[I].Chemin, Local_STR_RepertoireCourantTemp, false) == 0)
                    {
                        INT_Fichier_PositionAbsolue = I;
                        if (I <= 14)
                        {
                            INT_Fichier_PositionRelative = I;
                        }
                        else
                        {
                            INT_Fichier_PositionRelative = 14;
                        }
                    }
                }
            }
            EXPLORER_Rafraichir();
        }

        // Fonction de retourner le nom de la selection
        public object Selection_Nom()
        {
            // Reads through the index of the parent's SMC_Explorer, not this instance's own field.
            // The list must hold at least one entry.
            Log.Debug("[SMC] Explorer.vb >> Execution de Selection_Nom()", "");

            return VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Nom;
        }

        // Fonction de retourner le nom de la selection
        public object Selection_Nom_Sans_Extention()
        {
            Log.Debug("[SMC] Explorer.vb >> Execution de Selection_Nom_Sans_Extention()", "");

            // InStrRev returns 0 when there is no dot, which gives -1 here and returns the whole
            // name. "movie.avi" gives 5 and returns "movie"; ".hidden" gives 0 and returns "".
            int I = checked(Strings.InStrRev(Conversions.ToString(_Parent.SMC_Explorer.Selection_Nom()), ".", -1, CompareMethod.Binary) - 1);
            if (I >= 0)
            {
                return Strings.Left(Conversions.ToString(_Parent.SMC_Explorer.Selection_Nom()), I);
            }
            return _Parent.SMC_Explorer.Selection_Nom();
        }

        // Fonction de retourner l'extension de la selection
        public object Selection_Extention()
        {
            Log.Debug("[SMC] Explorer.vb >> Execution de Selection_Extention()", "");

            // Taken from the name, as in Selection_Nom_Sans_Extention, so a dot in a parent
            // folder's name is not taken for one.
            int I = Strings.InStrRev(Conversions.ToString(_Parent.SMC_Explorer.Selection_Nom()), ".", -1, CompareMethod.Binary);
            // The result keeps the dot: "movie.avi" gives I = 6 and Mid returns ".avi". A name
            // without a dot gives "".
            if (I > 0)
            {
                return Strings.Mid(Conversions.ToString(_Parent.SMC_Explorer.Selection_Nom()), I);
            }
            else
            {
                return "";
            }
        }

        // Fonction de retourner le chemin de la selection
        public object Selection_Chemin()
        {
            // Full path of the selected entry, which is also the base name of its ".smc" and
            // ".j.smc" files.
            return VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Chemin;
        }

        // Fonction de retourner le type de la selection
        public object Selection_Type()
        {
            // Returned boxed as object: 0 source, 1 folder, 2 DVD folder, 3 and 4 files from the
            // two extension lists.
            return VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Type;
        }

        // Fonction de retourner la position de la selection
        public object Selection_Position()
        {
            // Text copied from the entry, "-1" for sources, plain folders or a file with no stored
            // position.
            return VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Position;
        }

        // Fonction de retourner la durée de la selection
        public object Selection_Duree()
        {
            // Same convention as Selection_Position: "-1" when no duration is stored.
            return VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Duree;
        }
    }
}
