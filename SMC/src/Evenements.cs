/*
 * Turns device key events (up, down, select, back, menu) into calls on the parent plugin's
 * explorer, playback and context-menu components, reached through the shared _Parent reference.
 * Select reads the selection type: 0 or 1 opens the folder, and a larger value is treated as a
 * video. For a video already marked as watched, a resume menu is shown first, and the chosen index
 * is passed on to playback. Back either returns to the source list or reloads the parent
 * directory. A helper formats seconds as HH:MM:SS for the resume menu.
 */
using System;
using MediaPortal.GUI.Library;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;


namespace SMC
{
	public class Evenements
	{
		/// <summary>
		/// Every handler goes through this reference, so the constructor must receive a non-null
		/// plugin.
		/// </summary>
		Plugin _Parent;
		public Evenements(Plugin CLASS_Param1) 
		{
			// --------------------------------------
			// --- Redirection du paramètre CLASS_Param1 dans 
			// --- la variable globale _Parent
			// --------------------------------------
			_Parent = CLASS_Param1;
		}

		public void Peripherique_Haut()
		{
			// --------------------------------------
			// --- Exécutée lors du déplacement vers le haut
			// --------------------------------------
			_Parent.SMC_Explorer.ACTION_Haut();
		}


		public void Peripherique_Bas()
		{
			// --------------------------------------
			// --- Exécutée lors du déplacement vers le bas
			// --------------------------------------
			_Parent.SMC_Explorer.ACTION_Bas();
		}


		public void Peripherique_Selectionner()
		{
			// --------------------------------------
			// --- Exécutée lors de la sélection d'un élément
			// --------------------------------------
			Log.Debug("[SMC] Evenements.vb >> Execution de Peripherique_Selectionner()", "");
			// Stays 0 when no menu is shown, so an unwatched video is played as if the first
			// option had been picked.
			int INT_Choix = 0;
			MediaPortal.Dialogs.GUIDialogMenu Choix_Menu;
			
			// With no loaded elements, Select does nothing.
			if (_Parent.SMC_Explorer.VideoElements.Length > 0)
			{
				object OBJ_Type = _Parent.SMC_Explorer.Selection_Type();
				// The type comes back as an object, so late-bound comparisons are used.
				if (Operators.ConditionalCompareObjectEqual(OBJ_Type, 0, false)) 
				{
					_Parent.SMC_Explorer.ACTION_SelectionnerRepertoire(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()));

				}
				else if (Operators.ConditionalCompareObjectEqual(OBJ_Type, 1, false)) 
				{
					_Parent.SMC_Explorer.ACTION_SelectionnerRepertoire(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()));

				}
				else if (Operators.ConditionalCompareObjectGreater(OBJ_Type, 1, false)) 
				{
					// --- cas d'une vidéo
					INT_Choix = 0;
					// The watched flag is read from the element at the explorer's absolute file
					// position, which must be a valid index into VideoElements.
					if (_Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Vu == 1) 
					{
						// --- affichage du menu de choix si la vidéo a déjà été vue
						Choix_Menu = ((MediaPortal.Dialogs.GUIDialogMenu) (MediaPortal.GUI.Library.GUIWindowManager.GetWindow((int)MediaPortal.GUI.Library.GUIWindow.Window.WINDOW_DIALOG_MENU)));
						Choix_Menu.Reset();
						Choix_Menu.ShowQuickNumbers = false;
						Choix_Menu.SetHeading("LIRE A PARTIR:");
						// Item 0, built from the stored position and duration. For example, 3725
						// and 5400 seconds give "DE 01:02:05 SUR 01:30:00".
						Choix_Menu.Add("DE " + CONV_HHMMSS(Conversions.ToInteger(_Parent.SMC_Explorer.Selection_Position())) + " SUR " + CONV_HHMMSS(Conversions.ToInteger(_Parent.SMC_Explorer.Selection_Duree())));
						Choix_Menu.Add("DU DEBUT");
	
						Choix_Menu.Add("ANNULER LA LECTURE");
						Choix_Menu.DoModal(MediaPortal.GUI.Library.GUIWindowManager.ActiveWindow);
						// Zero-based index of the chosen item: 0 resumes, 1 starts over, 2
						// cancels.
						INT_Choix = Choix_Menu.SelectedLabel;
					}
					
					// --- choix = 2 : ANNULER
					// --- choix = -1 : Bouton ESC
					if (INT_Choix != 2 && INT_Choix != -1) 
					{
	
						// Selection_Type is queried again for each check. A type above 1 other
						// than 2, 3 or 4 starts nothing.
						if (Operators.ConditionalCompareObjectEqual(_Parent.SMC_Explorer.Selection_Type(), 2, false)) 
						{
							// --- Lancement d'un DVD
							_Parent.SMC_Lecture.LECTURE_Dvd_Repertoire(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()), INT_Choix);
						}
	
						if (Operators.ConditionalCompareObjectEqual(_Parent.SMC_Explorer.Selection_Type(), 3, false)) 
						{
							// --- Lancement d'un DVD
							_Parent.SMC_Lecture.LECTURE_Dvd_Iso(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()), INT_Choix);
						}
	
						if (Operators.ConditionalCompareObjectEqual(_Parent.SMC_Explorer.Selection_Type(), 4, false)) 
						{
							// --- Lancement d'un DIVX
							_Parent.SMC_Lecture.LECTURE_DivX(Conversions.ToString(_Parent.SMC_Explorer.Selection_Chemin()), INT_Choix);
						}
					}
				}
			}
			
		}
		

		public void Peripherique_Retour()
		{
			// --------------------------------------
			// --- Exécutée lors de la touche Retour
			// --------------------------------------

			Log.Debug("[SMC] Evenements.vb >> Execution de Peripherique_Retour()", "");
			// -1 means no source is selected, and Back is then ignored.
			if (_Parent.SMC_Explorer.INT_Source_Selection != - 1) 
			{
                // Binary, case-sensitive comparison, so the folder must match the configured
                // source path exactly.
                if (Operators.CompareString(_Parent.SMC_Configuration.Video[_Parent.SMC_Explorer.INT_Source_Selection].Chemin,_Parent.SMC_Explorer.STR_Repertoire_Courant, false) == 0)
                {
                    // --- clic sur RETOUR alors que nous somme à niveau de SOURCE sélectionnée 
                    _Parent.SMC_Explorer.ACTION_Source();
                }
                else
                {
                    // --- sinon, rechargement du répertoire parent
                    _Parent.SMC_Explorer.ACTION_SelectionnerRepertoire(Strings.Left(_Parent.SMC_Explorer.STR_Repertoire_Courant, Strings.InStrRev(_Parent.SMC_Explorer.STR_Repertoire_Courant, System.IO.Path.DirectorySeparatorChar.ToString(), -1, CompareMethod.Binary) - 1));
                }
			}
			
		}
		

		public void Peripherique_Menu()
		{
			// --------------------------------------
			// --- Exécutée lors de la touche Menu
			// --------------------------------------
			_Parent.SMC_Menu_Contextuel.Afficher();
		}
		


		/// <summary>
		/// Returns the text as an object.
		/// </summary>
		private object CONV_HHMMSS(int INT_PARAM1)
		{
			// -----------------------------------
			// --- Conversion des secondes en format HH:MM:SS
			// -----------------------------------
			Log.Debug("[SMC] Evenements.vb >> Execution de CONV_HHMMSS()", "");
			int INT_H;
			int INT_M;
			int INT_S;
			INT_S = INT_PARAM1;
			// Conversion.Int truncates the quotient. For 3725, H is Int(1.03) = 1, M is Int(62.08)
			// - 60 = 2 and S is 3725 mod 60 = 5, which gives "01:02:05".
			INT_H = System.Convert.ToInt32(Conversion.Int(INT_S / 3600.0));
			INT_M = System.Convert.ToInt32(Conversion.Int(INT_S / 60.0) - (INT_H * 60));
			INT_S = System.Convert.ToInt32(Conversion.Int(INT_S % 60));
			
			if (INT_S == 60) 
			{
				// --- correction des secondes
				INT_M = INT_M + 1;
				INT_S = 0;
			}
			if (INT_M == 60) 
			{
				// --- correction des minutes
				INT_M = 0;
				INT_H = INT_H + 1;
			}
			return Strings.Format(INT_H, "00") + ":" + Strings.Format(INT_M, "00") + ":" + Strings.Format(INT_S, "00");
		}
		
		
	}
}
