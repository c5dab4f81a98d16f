/*
 * Keeps the parent plugin's clock label showing the current time as "HH:MM". The constructor
 * starts a 10-second timer and refreshes once straight away, and each tick rebuilds the label from
 * the system clock.
 */
using System;
using System.Timers;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MediaPortal.GUI.Library;

namespace SMC
{
	public class Horloge
	{
		//--------
		//DECLARATIONS
		//--------
		private Plugin _Parent;
		private Timer TIMER_Horloge;
		//--------
		//EVENEMENTS
		//--------
		//Initialisation
		public Horloge(Plugin CLASS_Param1)
		{
			_Parent = CLASS_Param1;
			//Set up a timer that triggers every 10 seconds.
			TIMER_Horloge = new Timer();
			TIMER_Horloge.Interval = 10000;
			TIMER_Horloge.Elapsed += TIMER_Horloge_Declenche;
			TIMER_Horloge.Start();
			// Refreshing here fills the label at once; otherwise it would stay blank until the
			// first tick, 10 seconds later.
			HORLOGE_Rafraichir();
		}
		//Evenement > Timer
		private void TIMER_Horloge_Declenche(Object sender, ElapsedEventArgs e)
		{
			// System.Timers.Timer raises Elapsed on a thread-pool thread when no
			// SynchronizingObject is set, so the label is written from that thread.
			HORLOGE_Rafraichir();
		}
		//--------
		//FONCTIONS
		//--------
		//Rafraichir l'horloge
		private void HORLOGE_Rafraichir()
		{
			//Affichage de la date en cours
			Log.Debug("[SMC] Gestion_XML.vb >> Execution de HORLOGE_Rafraichir()", "");
            string STR_Heures = Conversions.ToString(DateTime.Now.Hour);
            string STR_Minutes = Conversions.ToString(DateTime.Now.Minute);
            // Pads single digits to two characters, so 9:05 gives "9" and "5", then "09" and "05",
            // and the label reads "09:05".
            if(STR_Heures.Length == 1)
            {
                STR_Heures = "0" + STR_Heures;
            }
            if(STR_Minutes.Length == 1)
            {
                STR_Minutes = "0" + STR_Minutes;
            }
            _Parent.SKINLBL_Heure.Label = STR_Heures + ":" + STR_Minutes;
		}
	}
}
