/*
 * Reads and writes the small XML files (named "<path>.smc" by Explorer) that store an entry's
 * watched state, playback position, DVD position, duration and synopsis. LireElements always
 * returns a filled STRUC_XML_smc, keeping defaults for a missing file, a missing element or
 * non-numeric text. It scans forward for VU, POSITION, DVDPOSITION, DUREE and SYNOPSIS in that
 * order. EcrireElements writes them in the same order.
 */
using System.Xml;
using System.Text;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.IO;
using MediaPortal.GUI.Library;

namespace SMC
{
    public class Gestion_XML
    {
        /// <summary>
        /// Returned boxed as object by LireElements; callers cast it back.
        /// </summary>
        public struct STRUC_XML_smc
        {
            public int Vu;
            public int Position;
            public string DVDPosition;
            public int Duree;
            public string Synopsis;
        }

        private Plugin _Parent;

        public Gestion_XML(Plugin CLASS_Param1)
        {
            _Parent = CLASS_Param1;
        }

        // Fonction pour lire les elements en STRUC_XML_smc
        public object LireElements(string STR_PARAM1)
        {
            STRUC_XML_smc STRUC_XML;

            string STR_Retour;
            XmlTextReader CLASS_XML;
            // Utilisation de l'objet XmlTextReader
            Log.Debug("[SMC] Gestion_XML.vb >> Execution de LireElements()", "");

            // These are the defaults for an entry with no stored data, the same values Explorer
            // gives sources and plain folders.
            STRUC_XML.Vu = 0;
            STRUC_XML.Position = -1;
            STRUC_XML.DVDPosition = "";
            STRUC_XML.Duree = -1;
            STRUC_XML.Synopsis = "";

            if (File.Exists(STR_PARAM1))
            {
                CLASS_XML = new XmlTextReader(STR_PARAM1);
                // With no resolver, no external DTD or entity is fetched while reading.
                CLASS_XML.XmlResolver = null;
                CLASS_XML.WhitespaceHandling = WhitespaceHandling.Significant;

                // The reader is closed in finally, so a malformed file that makes a read throw
                // leaves no handle open.
                try
                {
                    CLASS_XML.ReadToFollowing("VU");
                    STR_Retour = CLASS_XML.ReadString();
                    // Empty or non-numeric text leaves the default in place, so a corrupt value
                    // does not stop the following fields from being read.
                    if (Operators.CompareString(STR_Retour, "", false) != 0 && Versioned.IsNumeric(STR_Retour))
                    {
                        STRUC_XML.Vu = Conversions.ToInteger(STR_Retour);
                    }

                    CLASS_XML.ReadToFollowing("POSITION");
                    STR_Retour = CLASS_XML.ReadString();
                    if (Operators.CompareString(STR_Retour, "", false) != 0 && Versioned.IsNumeric(STR_Retour))
                    {
                        STRUC_XML.Position = Conversions.ToInteger(STR_Retour);
                    }

                    CLASS_XML.ReadToFollowing("DVDPOSITION");
                    // Text fields are taken as read, "" when the element is empty or missing.
                    STRUC_XML.DVDPosition = CLASS_XML.ReadString();

                    CLASS_XML.ReadToFollowing("DUREE");
                    STR_Retour = CLASS_XML.ReadString();
                    if (Operators.CompareString(STR_Retour, "", false) != 0 && Versioned.IsNumeric(STR_Retour))
                    {
                        STRUC_XML.Duree = Conversions.ToInteger(STR_Retour);
                    }

                    CLASS_XML.ReadToFollowing("SYNOPSIS");
                    STRUC_XML.Synopsis = CLASS_XML.ReadString();
                }
                finally
                {
                    // On ferme
                    CLASS_XML.Close();
                }
            }

            return STRUC_XML;
        }

        // Fonction pour ecrire des elements en STRUC_XML_smc
        public void EcrireElements(string STR_PARAM1, STRUC_XML_smc STRUC_PARAM2)
        {
            Log.Debug("[SMC] Gestion_XML.vb >> Execution de EcrireElements()", "");

            var CLASS_XML = new XmlTextWriter(STR_PARAM1, Encoding.UTF8) { Formatting = Formatting.Indented };

            CLASS_XML.WriteStartElement("SMC");

            CLASS_XML.WriteElementString("VU", Conversions.ToString(STRUC_PARAM2.Vu));
            CLASS_XML.WriteElementString("POSITION", Conversions.ToString(STRUC_PARAM2.Position));
            CLASS_XML.WriteElementString("DVDPOSITION", STRUC_PARAM2.DVDPosition);
            CLASS_XML.WriteElementString("DUREE", Conversions.ToString(STRUC_PARAM2.Duree));
            CLASS_XML.WriteElementString("SYNOPSIS", STRUC_PARAM2.Synopsis);

            CLASS_XML.WriteEndElement();
            CLASS_XML.Flush();
            // Close releases the file so a later LireElements on the same path can open it.
            CLASS_XML.Close();
        }
    }
}
