/*
 * Provides a MediaPortal full-screen window (id 5757) that also registers itself in the plugin
 * list through ISetupForm. Init loads SMC.xml from the active skin folder, and the framework binds
 * the attributed fields below to that skin's controls by id. On the first OnPageLoad the class
 * creates its helper objects, passing itself to all but Configuration so they can reach the
 * controls and each other through the public SMC_ fields. After that, OnAction hands navigation
 * keys to SMC_Evenements, so it depends on OnPageLoad having run first. Application_chargee is the
 * shared flag that separates the first load from later visits.
 */
using System;
using MediaPortal.GUI.Library;
using MediaPortal.Player;
using MediaPortal.Dialogs;
using Action = MediaPortal.GUI.Library.Action;

namespace SMC
{
    /// <summary>
    /// Acts as both the window shown on screen and the setup entry MediaPortal lists, so both GetID
    /// and GetWindowId must return the same number for the home button to open this window.
    /// </summary>
    public class Plugin : GUIWindow, ISetupForm
    {
        // ---------------------------------------------------------------------
        //  Intialisation diverse
        // ---------------------------------------------------------------------
        #region Proxy
        public bool Proxy = true;
        #endregion
        // ---------------------------------------------------------------------
        //  Declaration des elements de la skin
        // ---------------------------------------------------------------------
        #region Skin elements communs
        [SkinControlAttribute(2)]
        public GUIImage SKINIMG_Fond_Ecran = null;
        /// <summary>
        /// Ids 2 to 12 are the controls shared by the whole screen: background, cover art and its
        /// border, synopsis text, clock, cursor, page up and down markers, title and their
        /// backgrounds.
        /// </summary>
        [SkinControlAttribute(3)]
        public GUIImage SKINIMG_Jaquette = null;
        [SkinControlAttribute(4)]
        public GUITextScrollUpControl SKINTXT_Synopsis = null;
        [SkinControlAttribute(5)]
        public GUILabelControl SKINLBL_Heure = null;
        [SkinControlAttribute(6)]
        public GUIImage SKINIMG_Curseur = null;
        [SkinControlAttribute(7)]
        public GUIImage SKINIMG_Page_Haut = null;
        [SkinControlAttribute(8)]
        public GUIImage SKINIMG_Page_Bas = null;
        [SkinControlAttribute(9)]
        public GUILabelControl SKINLBL_Titre = null;
        [SkinControlAttribute(10)]
        public GUIImage SKINIMG_FondTitre = null;
        [SkinControlAttribute(11)]
        public GUIImage SKINIMG_FondHeure = null;
        [SkinControlAttribute(12)]
        public GUIImage SKINIMG_BordJaquette = null;
        #endregion
        #region Skin file 00
        /// <summary>
        /// Each list row n uses a block of ids starting at 100 + 10 × n: separator at +0, type icon
        /// at +1, text label at +2, seen marker at +3; for example row 07 uses 170 to 173.
        /// </summary>
        [SkinControlAttribute(100)]
        public GUIImage SKINIMG_Separateur00 = null;
        [SkinControlAttribute(101)]
        public GUIImage SKINIMG_Type00 = null;
        [SkinControlAttribute(102)]
        public GUILabelControl SKINLBL_Texte00 = null;
        [SkinControlAttribute(103)]
        public GUIImage SKINIMG_Vu00 = null;
        #endregion
        #region Skin file 01
        [SkinControlAttribute(110)]
        public GUIImage SKINIMG_Separateur01 = null;
        [SkinControlAttribute(111)]
        public GUIImage SKINIMG_Type01 = null;
        [SkinControlAttribute(112)]
        public GUILabelControl SKINLBL_Texte01 = null;
        [SkinControlAttribute(113)]
        public GUIImage SKINIMG_Vu01 = null;
        #endregion
        #region Skin file 02
        [SkinControlAttribute(120)]
        public GUIImage SKINIMG_Separateur02 = null;
        [SkinControlAttribute(121)]
        public GUIImage SKINIMG_Type02 = null;
        [SkinControlAttribute(122)]
        public GUILabelControl SKINLBL_Texte02 = null;
        [SkinControlAttribute(123)]
        public GUIImage SKINIMG_Vu02 = null;
        #endregion
        #region Skin file 03
        [SkinControlAttribute(130)]
        public GUIImage SKINIMG_Separateur03 = null;
        [SkinControlAttribute(131)]
        public GUIImage SKINIMG_Type03 = null;
        [SkinControlAttribute(132)]
        public GUILabelControl SKINLBL_Texte03 = null;
        [SkinControlAttribute(133)]
        public GUIImage SKINIMG_Vu03 = null;
        #endregion
        #region Skin file 04
        [SkinControlAttribute(140)]
        public GUIImage SKINIMG_Separateur04 = null;
        [SkinControlAttribute(141)]
        public GUIImage SKINIMG_Type04 = null;
        [SkinControlAttribute(142)]
        public GUILabelControl SKINLBL_Texte04 = null;
        [SkinControlAttribute(143)]
        public GUIImage SKINIMG_Vu04 = null;
        #endregion
        #region Skin file 05
        [SkinControlAttribute(150)]
        public GUIImage SKINIMG_Separateur05 = null;
        [SkinControlAttribute(151)]
        public GUIImage SKINIMG_Type05 = null;
        [SkinControlAttribute(152)]
        public GUILabelControl SKINLBL_Texte05 = null;
        [SkinControlAttribute(153)]
        public GUIImage SKINIMG_Vu05 = null;
        #endregion
        #region Skin file 06
        [SkinControlAttribute(160)]
        public GUIImage SKINIMG_Separateur06 = null;
        [SkinControlAttribute(161)]
        public GUIImage SKINIMG_Type06 = null;
        [SkinControlAttribute(162)]
        public GUILabelControl SKINLBL_Texte06 = null;
        [SkinControlAttribute(163)]
        public GUIImage SKINIMG_Vu06 = null;
        #endregion
        #region Skin file 07
        [SkinControlAttribute(170)]
        public GUIImage SKINIMG_Separateur07 = null;
        [SkinControlAttribute(171)]
        public GUIImage SKINIMG_Type07 = null;
        [SkinControlAttribute(172)]
        public GUILabelControl SKINLBL_Texte07 = null;
        [SkinControlAttribute(173)]
        public GUIImage SKINIMG_Vu07 = null;
        #endregion
        #region Skin file 08
        [SkinControlAttribute(180)]
        public GUIImage SKINIMG_Separateur08 = null;
        [SkinControlAttribute(181)]
        public GUIImage SKINIMG_Type08 = null;
        [SkinControlAttribute(182)]
        public GUILabelControl SKINLBL_Texte08 = null;
        [SkinControlAttribute(183)]
        public GUIImage SKINIMG_Vu08 = null;
        #endregion
        #region Skin file 09
        [SkinControlAttribute(190)]
        public GUIImage SKINIMG_Separateur09 = null;
        [SkinControlAttribute(191)]
        public GUIImage SKINIMG_Type09 = null;
        [SkinControlAttribute(192)]
        public GUILabelControl SKINLBL_Texte09 = null;
        [SkinControlAttribute(193)]
        public GUIImage SKINIMG_Vu09 = null;
        #endregion
        #region Skin file 10
        [SkinControlAttribute(200)]
        public GUIImage SKINIMG_Separateur10 = null;
        [SkinControlAttribute(201)]
        public GUIImage SKINIMG_Type10 = null;
        [SkinControlAttribute(202)]
        public GUILabelControl SKINLBL_Texte10 = null;
        [SkinControlAttribute(203)]
        public GUIImage SKINIMG_Vu10 = null;
        #endregion
        #region Skin file 11
        [SkinControlAttribute(210)]
        public GUIImage SKINIMG_Separateur11 = null;
        [SkinControlAttribute(211)]
        public GUIImage SKINIMG_Type11 = null;
        [SkinControlAttribute(212)]
        public GUILabelControl SKINLBL_Texte11 = null;
        [SkinControlAttribute(213)]
        public GUIImage SKINIMG_Vu11 = null;
        #endregion
        #region Skin file 12
        [SkinControlAttribute(220)]
        public GUIImage SKINIMG_Separateur12 = null;
        [SkinControlAttribute(221)]
        public GUIImage SKINIMG_Type12 = null;
        [SkinControlAttribute(222)]
        public GUILabelControl SKINLBL_Texte12 = null;
        [SkinControlAttribute(223)]
        public GUIImage SKINIMG_Vu12 = null;
        #endregion
        #region Skin file 13
        [SkinControlAttribute(230)]
        public GUIImage SKINIMG_Separateur13 = null;
        [SkinControlAttribute(231)]
        public GUIImage SKINIMG_Type13 = null;
        [SkinControlAttribute(232)]
        public GUILabelControl SKINLBL_Texte13 = null;
        [SkinControlAttribute(233)]
        public GUIImage SKINIMG_Vu13 = null;
        #endregion
        #region Skin file 14
        [SkinControlAttribute(240)]
        public GUIImage SKINIMG_Separateur14 = null;
        [SkinControlAttribute(241)]
        public GUIImage SKINIMG_Type14 = null;
        [SkinControlAttribute(242)]
        public GUILabelControl SKINLBL_Texte14 = null;
        [SkinControlAttribute(243)]
        public GUIImage SKINIMG_Vu14 = null;
        #endregion
        #region Skin file 15
        /// <summary>
        /// Row 15 has only a separator, at 250 = 100 + 10 × 15, with no type, text or seen control,
        /// so it closes the list of fifteen text rows (00 to 14).
        /// </summary>
        [SkinControlAttribute(250)]
        public GUIImage SKINIMG_Separateur15 = null;
        #endregion
        // ---------------------------------------------------------------------
        //  Declaration des classes
        // ---------------------------------------------------------------------
        public Skin SMC_Skin;
        /// <summary>
        /// These helpers, with SMC_Skin just above, stay null until the first OnPageLoad creates
        /// them; they are public so the helper classes can call one another through the plugin
        /// instance they receive.
        /// </summary>
        public Configuration SMC_Configuration;
        public Explorer SMC_Explorer;
        public Evenements SMC_Evenements;
        public Horloge SMC_Horloge;
        public Menu_Contextuel SMC_Menu_Contextuel;
        public Gestion_XML SMC_Gestion_XML;
        public Allocine SMC_Allocine;
        public Lecture SMC_Lecture;
        // ---------------------------------------------------------------------
        //  Declaration des variables locales
        // ---------------------------------------------------------------------
        public bool Application_chargee = false;
        // ---------------------------------------------------------------------
        //  Méthode relative a MediaPortal
        // ---------------------------------------------------------------------
		#region Méthode de création d'IGuiWindow du plugin
		public override int GetID
		{
			// Must return the same value as GetWindowId, or the home entry would point at a
			// different window id.
			get
			{
				return 5757;
			}
			// Assignments to the id are discarded, so the window id cannot be changed at run time.
			set
			{
			}
		}
		#endregion
		#region Methode d'identification de l'auteur
		/// <summary>
		/// Part of ISetupForm; the string is shown as the plugin's author in MediaPortal's plugin
		/// list.
		/// </summary>
		public string Author()
        {
            return "jmartin";
        }
        #endregion
        #region Methode de reception des events
        /// <summary>
        /// Routes remote or keyboard navigation to SMC_Evenements; any action not listed goes
        /// straight to the base handler.
        /// </summary>
        public override void OnAction(Action action)
        {
            switch (action.wID)
            {
            	// Down and up move the selection in the list through the event handler.
            	case Action.ActionType.ACTION_MOVE_DOWN:
            		SMC_Evenements.Peripherique_Bas();
            		break;
            	case Action.ActionType.ACTION_MOVE_UP:
            		SMC_Evenements.Peripherique_Haut();
            		break;
            	case Action.ActionType.ACTION_SELECT_ITEM:
            		SMC_Evenements.Peripherique_Selectionner();
            		break;
            	// Moving right is treated the same as selecting, so right opens the current item
            	// just like OK.
            	case Action.ActionType.ACTION_MOVE_RIGHT:
            		SMC_Evenements.Peripherique_Selectionner();
            		break;
            	// Previous item and moving left both go back one level through
            	// Peripherique_Retour.
            	case Action.ActionType.ACTION_PREV_ITEM:
            		SMC_Evenements.Peripherique_Retour();
            		break;
            	case Action.ActionType.ACTION_MOVE_LEFT:
            		SMC_Evenements.Peripherique_Retour();
            		break;
            	// The context menu key is forwarded so the plugin can show its own menu.
            	case Action.ActionType.ACTION_CONTEXT_MENU:
            		SMC_Evenements.Peripherique_Menu();
            		break;
            }
            // Runs for every action, including the ones handled above, so MediaPortal's default
            // behaviour still applies after the plugin's own handling.
            base.OnAction(action);
        }
        #endregion
        #region Methode d'identification du ou des plugins du SMC
        /// <summary>
        /// Returning true lets the user enable the plugin in configuration.
        /// </summary>
        public bool CanEnable()
        {
            return true;
        }
        /// <summary>
        /// Returning true makes the plugin enabled by default on a new install.
        /// </summary>
        public bool DefaultEnabled()
        {
            return true;
        }
        #endregion
        #region Methode permettant de charger le contexte
        /// <summary>
        /// Called each time the window is shown; builds the helper objects only once and reuses
        /// them on later visits.
        /// </summary>
        protected override void OnPageLoad()
        {
        	// Configuration is created first and without a reference to the plugin, while every
        	// other helper receives this.
        	if (!Application_chargee)
        	{
        		Log.Debug("[SMC] Plugin.vb >> Creation de la class Configuration");
        		SMC_Configuration = new Configuration();
        		Log.Debug("[SMC] Plugin.vb >> Creation de la class Skin");
        		SMC_Skin = new Skin(this);
        		Log.Debug("[SMC] Plugin.vb >> Creation de la class Explorer");
        		SMC_Explorer = new Explorer(this);
        		Log.Debug("[SMC] Plugin.vb >> Creation de la class Evenements");
        		SMC_Evenements = new Evenements(this);
        		Log.Debug("[SMC] Plugin.vb >> Creation de la class Horloge");
        		SMC_Horloge = new Horloge(this);
        		Log.Debug("[SMC] Plugin.vb >> Creation de la class Menu_Contextuel");
        		SMC_Menu_Contextuel = new Menu_Contextuel(this);
        		Log.Debug("[SMC] Plugin.vb >> Creation de la class Gestion_XML");
        		SMC_Gestion_XML = new Gestion_XML(this);
        		Log.Debug("[SMC] Plugin.vb >> Creation de la class Allocine");
        		SMC_Allocine = new Allocine(this);
        		Log.Debug("[SMC] Plugin.vb >> Creation de la class Lecture");
        		SMC_Lecture = new Lecture(this);
        		// Set only after every constructor has returned; if one throws, the flag stays
        		// false and the next visit tries the full creation again.
        		Application_chargee = true;
        	}
        	else
        	{
        		// On later visits the existing explorer only reloads its view, keeping its state
        		// from the previous visit.
        		SMC_Explorer.EXPLORER_Rafraichir();
        	}
        	// Stop la video s'il y en a une qui se joue deja
            if (g_Player.Playing)
            {
            	// Any playback still running when the window opens, on the first load or a later
            	// one, is stopped before the view is scaled.
            	Log.Debug("[SMC] Plugin.vb >> Execution de g_Player.Stop()");
                g_Player.Stop();
            }
            // Adapte l'echelle des elements a l'ecran
            SMC_Skin.GUI_Echelle_Elements();
        }
        #endregion
        #region Methode d'affichage du plugin dans la liste de plugin
        /// <summary>
        /// Fills the home-screen button: the text comes from PluginName ("SMC Video") and the three
        /// images are left empty so the skin defaults apply; returning true asks MediaPortal to
        /// list the plugin.
        /// </summary>
        public bool GetHome(out string strButtonText, out string strButtonImage, out string strButtonImageFocus, out string strPictureImage)
        {
            strButtonText = PluginName();
            strButtonImage = String.Empty;
            strButtonImageFocus = String.Empty;
            strPictureImage = String.Empty;
            return true;
        }
        #endregion
        #region Methode d'identification du numero de la fenetre du plugin
        /// <summary>
        /// Same id as GetID; the home button uses this value to open the window.
        /// </summary>
        public int GetWindowId()
        {
            return 5757;
        }
        #endregion
        /// <summary>
        /// Returning false means MediaPortal offers no setup dialog, which matches the empty
        /// ShowPlugin below.
        /// </summary>
        public bool HasSetup()
        {
            return false;
        }
        public string PluginName()
        {
            return "SMC Video";
        }
        /// <summary>
        /// Left empty because HasSetup returns false, so no setup dialog is ever opened.
        /// </summary>
        public void ShowPlugin()
        {
        }
        #region Methode d'initialisation du plugin
        /// <summary>
        /// Loads the window layout from SMC.xml in the current skin directory, joined with a
        /// backslash; the result of Load is returned as is, so a missing or invalid file makes Init
        /// report failure.
        /// </summary>
        public override bool Init()
        {
        	// Associe la skin a cette classe
            return Load (GUIGraphicsContext.Skin + @"\SMC.xml");
        }
        #endregion
        #region Methode de description
        /// <summary>
        /// Shown in the plugin list as the plugin description, including the version text.
        /// </summary>
        public string Description()
        {
            return "Simple Media Center v0.16";
        }
        #endregion
    }
}
