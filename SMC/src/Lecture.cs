/*
 * Plays the explorer's selected video and records how far it was watched. The constructor
 * subscribes to g_Player's stop and end events. EVT_Stop and EVT_Fin read the selection's ".smc"
 * XML through Gestion_XML, update its seen state, write it back, and mirror the change into the
 * explorer's VideoElements entry at INT_Fichier_PositionAbsolue. The three playback methods show a
 * modal progress dialog, start a DVD folder, a mounted image or a plain file, restore the saved
 * position when the second argument is 0, then switch to full screen. Both handlers assume the
 * explorer selection still points at the video that was played.
 */
using System;
using MediaPortal.Dialogs;
using MediaPortal.GUI.Library;
using MediaPortal.Player;
using MediaPortal.Util;
using Microsoft.VisualBasic.CompilerServices;

namespace SMC
{
    public class Lecture
    {
        //--------
        //DECLARATIONS
        //--------
        private Plugin _Parent;
        //--------
        //EVENEMENTS
        //--------
        //Initialisation
        public Lecture(Plugin CLASS_Param1)
        {
            _Parent = CLASS_Param1;
            // These are static g_Player events, so every Lecture instance adds its own pair of
            // handlers.
            g_Player.PlayBackStopped += EVT_Stop;
            g_Player.PlayBackEnded += EVT_Fin;
        }
        //Evenement > Stop/Annulation
        private void EVT_Stop(g_Player.MediaType type, int timeMovieStopped, string filename)
        {
            Log.Debug("[SMC] Gestion_XML.vb >> Execution de EVT_Stop()", "");
            bool BOOL_ModifSatut = false;
            byte[] BYTE_Temp = new byte[0];

            Console.WriteLine(filename);
            Console.WriteLine(_Parent.SMC_Explorer.Selection_Chemin());

            // A stop reported at time 0 leaves the .smc and the in-memory entry untouched.
            if (timeMovieStopped != 0)
            {
                //On repere le type de video lue
                checked
                {
                    int TYPE_SelectionType = Conversions.ToInteger(_Parent.SMC_Explorer.Selection_Type());
                    //Verification du progress
                    if ((timeMovieStopped * 100) / g_Player.Duration > 90)
                    {
                        BOOL_ModifSatut = true;
                    }
                    // For selection types 2 and 3, the player's opaque resume state is captured as
                    // bytes so it can be stored in DVDPosition below.
                    if(TYPE_SelectionType == 2 | TYPE_SelectionType == 3)
                    {
                        g_Player.Player.GetResumeState(out BYTE_Temp);
                    }
                    //Lecture du XML
                    object OBJ_Elements = _Parent.SMC_Gestion_XML.LireElements(_Parent.SMC_Explorer.Selection_Chemin() + ".smc");
                    // When LireElements returns null, a default struct is used, so the file is
                    // written back with only the fields set below.
                    Gestion_XML.STRUC_XML_smc XML_smcVideos = OBJ_Elements == null ? default(Gestion_XML.STRUC_XML_smc) : (Gestion_XML.STRUC_XML_smc)OBJ_Elements;
                    //Modification du XML
                    if (BOOL_ModifSatut)
                    {
                        // Vu 2 marks the video as seen. Position and Duree of -1 and an empty
                        // DVDPosition clear any resume point.
                        XML_smcVideos.Vu = 2;
                        XML_smcVideos.Position = -1;
                        XML_smcVideos.DVDPosition = "";
                        XML_smcVideos.Duree = -1;
                    }
                    else
                    {
                        // Vu 1 marks playback as started, and the stop time is kept as the resume
                        // position.
                        XML_smcVideos.Vu = 1;
                        XML_smcVideos.Position = timeMovieStopped;
                        if(TYPE_SelectionType == 2 | TYPE_SelectionType == 3)
                        {
                            // Base64 lets the resume bytes sit in the XML as text.
                            // LECTURE_Dvd_Repertoire and LECTURE_Dvd_Iso decode it again.
                            XML_smcVideos.DVDPosition = Convert.ToBase64String(BYTE_Temp);
                        }
                        else
                        {
                            XML_smcVideos.DVDPosition = "";
                        }
                        // The cast is inside the checked block, so a rounded Duration beyond the
                        // int range throws instead of wrapping.
                        XML_smcVideos.Duree = (int)Math.Round(g_Player.Duration);
                    }
                    //Mise a jour du replay interne
                    _Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Vu = XML_smcVideos.Vu;
                    // VideoElements keeps Position and Duree as strings, so -1 is stored there as
                    // "-1".
                    _Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Position = Convert.ToString(XML_smcVideos.Position);
                    _Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].DVDPosition = XML_smcVideos.DVDPosition;
                    _Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Duree = Convert.ToString(XML_smcVideos.Duree);
                    //Ecriture du XML
                    _Parent.SMC_Gestion_XML.EcrireElements(_Parent.SMC_Explorer.Selection_Chemin() + ".smc", XML_smcVideos);
                }
            }
        }
        //Evenement > Fin
        private void EVT_Fin(g_Player.MediaType type, string filename)
        {
            //Lecture du XML
            Log.Debug("[SMC] Gestion_XML.vb >> Execution de EVT_Fin()", "");
            // The .smc sits next to the selected entry, as in EVT_Stop: for a DVD folder or an
            // image the player's file is the disc's VIDEO_TS.IFO.
            object OBJ_Elements = _Parent.SMC_Gestion_XML.LireElements(_Parent.SMC_Explorer.Selection_Chemin() + ".smc");
            // Only Vu changes on a natural end. Position, DVDPosition and Duree keep whatever the
            // file held, or defaults when nothing was read.
            Gestion_XML.STRUC_XML_smc XML_smcVideos = OBJ_Elements == null ? default(Gestion_XML.STRUC_XML_smc) : (Gestion_XML.STRUC_XML_smc)OBJ_Elements;
            //Modification du XML
            XML_smcVideos.Vu = 2;
            //Ecriture du XML
            _Parent.SMC_Gestion_XML.EcrireElements(_Parent.SMC_Explorer.Selection_Chemin() + ".smc", XML_smcVideos);
            //Mise a jour du replay interne
            _Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Vu = 2;
        }
        //--------
        //FONCTIONS
        //--------
        //Lecture d'un repertoire DVD
        public void LECTURE_Dvd_Repertoire(string STR_PARAM1, int INT_PARAM2)
        {
            // The disc path comes from the explorer selection, not from STR_PARAM1. An INT_PARAM2
            // of 0 restores the saved DVD resume state, and any other value starts from the
            // beginning.
            Log.Debug("[SMC] Gestion_XML.vb >> Execution de LECTURE_Dvd_Repertoire()", "");

            //On initialise la fenetre de chargement
            GUIDialogProgress WINDOW_Progress = (GUIDialogProgress)GUIWindowManager.GetWindow((int)GUIWindow.Window.WINDOW_DIALOG_PROGRESS);
            WINDOW_Progress.SetHeading(_Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Nom);
            WINDOW_Progress.SetLine(1, "Chargement en cours");
            WINDOW_Progress.SetLine(2, "");
            WINDOW_Progress.SetLine(3, "");
            WINDOW_Progress.SetLine(4, "");
            // The progress dialog stays modal over the active window until playback has been
            // started and shown full screen.
            WINDOW_Progress.StartModal(GUIWindowManager.ActiveWindow);
            WINDOW_Progress.SetPercentage(0);
            WINDOW_Progress.Progress();
            WINDOW_Progress.ShowProgressBar(true);

            //On construit le chemin
            g_Player.PlayDVD(_Parent.SMC_Explorer.Selection_Chemin() + "\\VIDEO_TS\\VIDEO_TS.IFO");
            checked
            {
                // On regle le point de restart
                if (INT_PARAM2 == 0)
                {
                    //Conversion base 64
                    byte[] BYTE_PositionDVD = Convert.FromBase64String(_Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].DVDPosition);
                    // The resume state is applied after PlayDVD, because g_Player.Player is the
                    // player that PlayDVD has just started.
                    g_Player.Player.SetResumeState(BYTE_PositionDVD);
                }
                //On lance la lecture
                g_Player.ShowFullScreenWindow();
                // The dialog closes only after the full-screen window has been requested.
                WINDOW_Progress.Close();
            }
        }
        //Lecture d'un ISO
        public void LECTURE_Dvd_Iso(string STR_PARAM1, int INT_PARAM2)
        {
            Log.Debug("[SMC] Gestion_XML.vb >> Execution de LECTURE_Dvd_Iso()", "");

            //On initialise la fenetre de chargement
            GUIDialogProgress WINDOW_Progress = (GUIDialogProgress)GUIWindowManager.GetWindow((int)GUIWindow.Window.WINDOW_DIALOG_PROGRESS);
            WINDOW_Progress.SetHeading(_Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Nom);
            WINDOW_Progress.SetLine(1, "Chargement en cours");
            WINDOW_Progress.SetLine(2, "");
            WINDOW_Progress.SetLine(3, "");
            WINDOW_Progress.SetLine(4, "");
            WINDOW_Progress.StartModal(GUIWindowManager.ActiveWindow);
            WINDOW_Progress.SetPercentage(0);
            WINDOW_Progress.Progress();
            WINDOW_Progress.ShowProgressBar(true);

            //On monte le DVD
            string STR_CheminISO = Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin());
            // Mount reports through its out parameter the drive it actually used, which replaces
            // the drive from GetVirtualDrive before the IFO path is built.
            string STR_Curdrv = DaemonTools.GetVirtualDrive();
            DaemonTools.Mount(STR_CheminISO, out STR_Curdrv);

            //On construit le chemin
            g_Player.PlayDVD(STR_Curdrv + "\\VIDEO_TS\\VIDEO_TS.IFO");

            // On regle le point de restart
            if (INT_PARAM2 == 0)
            {
                //Conversion base 64
                byte[] BYTE_PositionDVD = Convert.FromBase64String(_Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].DVDPosition);
                // Same restore as for a DVD folder: the base64 DVDPosition saved by EVT_Stop is
                // decoded and handed back to the running player.
                g_Player.Player.SetResumeState(BYTE_PositionDVD);
            }
            //On lance la lecture
            g_Player.ShowFullScreenWindow();
            WINDOW_Progress.Close();
        }
        //Lecture d'un DivX
        public void LECTURE_DivX(string STR_PARAM1, int INT_PARAM2)
        {
            Log.Debug("[SMC] Gestion_XML.vb >> Execution de LECTURE_DivX()", "");

            //On initialise la fenetre de chargement
            GUIDialogProgress WINDOW_Progress = (GUIDialogProgress)GUIWindowManager.GetWindow((int)GUIWindow.Window.WINDOW_DIALOG_PROGRESS);
            WINDOW_Progress.SetHeading(_Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Nom);
            WINDOW_Progress.SetLine(1, "Chargement en cours");
            WINDOW_Progress.SetLine(2, "");
            WINDOW_Progress.SetLine(3, "");
            WINDOW_Progress.SetLine(4, "");
            WINDOW_Progress.StartModal(GUIWindowManager.ActiveWindow);
            WINDOW_Progress.SetPercentage(0);
            WINDOW_Progress.Progress();
            WINDOW_Progress.ShowProgressBar(true);

            //On construit le chemin
            g_Player.Play(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()));
            checked
            {
                // On regle le point de restart
                if (INT_PARAM2 == 0)
                {
                    // Plain files resume by seeking, not from a DVD state. The stored position
                    // text, for example "1234", is parsed to 1234.0 and passed to SeekAbsolute.
                    g_Player.SeekAbsolute(Conversions.ToDouble(_Parent.SMC_Explorer.Selection_Position()));
                }
                //On lance la lecture
                g_Player.ShowFullScreenWindow();
                // As in the DVD methods, the progress dialog is closed once full screen has been
                // requested.
                WINDOW_Progress.Close();
            }
        }
    }
}
