/*
 * Looks up a video file on the Allocine XML API and attaches the chosen result's poster and, for
 * films, its synopsis. Recherche_Film and Recherche_Serie take the video's full path and build a
 * search name from the file name. They send the search through HTTP_Requete and list the parsed
 * results in a MediaPortal menu. After the user picks one, the poster is downloaded by
 * HTTP_Telecharger to "<video path>.j.smc" and rescaled in place by Reduire_Image. The parent
 * plugin supplies the proxy setting, the .smc XML store and the explorer view, which is refreshed
 * last.
 */
using System;
using System.Net;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Drawing.Imaging;


namespace SMC
{
    public class Allocine
    {
        /// <summary>
        /// Owning plugin, read for its Proxy flag, its configured proxy address, its XML
        /// reader/writer and its explorer.
        /// </summary>
        Plugin _Parent;

        public Allocine(Plugin CLASS_Param1)
        {
            _Parent = CLASS_Param1;
        }

        /// <summary>
        /// One search result: the Allocine code used to fetch details, the display title, the year
        /// text and the poster URL. Fields the response lacks stay null.
        /// </summary>
        struct STRUC_Allocine
        {
            public string Id;
            public string Titre;
            public string Annee;
            public string Image;
        }

        /// <summary>
        /// Sends a POST with an empty body to the given URI and returns the whole response body,
        /// trimmed, as an object; callers call ToString and parse it as XML.
        /// </summary>
        private object HTTP_Requete(string STR_URI)
        {
            MediaPortal.GUI.Library.Log.Debug("[SMC] Allocine.vb >> Execution de HTTP_Requete()");
			StreamReader sr;
            WebResponse wresp;
            WebRequest wreq;
            wreq = System.Net.WebRequest.Create(STR_URI);
            wreq.ContentType = "application/x-www-form-urlencoded";
            wreq.Method = "POST";
            wreq.ContentLength = 0;
            // When the parent's Proxy flag is set, the request goes through the configured proxy.
            if (_Parent.Proxy == true)
            {
                wreq.Proxy = new System.Net.WebProxy("http://" + _Parent.SMC_Configuration.Proxy + "/");
            }
            // Network failures and HTTP error statuses are raised here as exceptions, and the
            // search methods that call this do not catch them.
            wresp = wreq.GetResponse();
            sr = new StreamReader(wresp.GetResponseStream());
            string STR_Reponse = sr.ReadToEnd().Trim();
            // Closing the response frees its connection for the next request to the same server.
            wresp.Close();
            return STR_Reponse;
        }

        /// <summary>
        /// Downloads the URL in STR_PARAM1 to the local path in STR_PARAM2, overwriting any
        /// existing file. A modal progress dialog is shown while it runs.
        /// </summary>
        private void HTTP_Telecharger(string STR_PARAM1, string STR_PARAM2)
        {
            MediaPortal.GUI.Library.Log.Debug("[SMC] Allocine.vb >> Execution de HTTP_Telecharger()");
			byte[] buffer;
            int INT_Pos;
            int INT_Stream;
            int INT_Taille;
            System.Net.WebClient WEBCLIENT_Client;
            System.Net.HttpWebResponse HTTP_Resp;
            System.Net.HttpWebRequest HTTP_Req;
            System.IO.Stream STREAM_Local;
            System.IO.Stream STREAM_Web;
            WEBCLIENT_Client = new System.Net.WebClient();
            MediaPortal.Dialogs.GUIDialogProgress f;
            // The shared MediaPortal progress dialog is started modal before the transfer and
            // closed in finally.
            f = (MediaPortal.Dialogs.GUIDialogProgress)MediaPortal.GUI.Library.GUIWindowManager.GetWindow((int )MediaPortal.GUI.Library.GUIWindow.Window.WINDOW_DIALOG_PROGRESS);
            f.SetHeading("ALLOCINE");
            f.SetLine(1, "TELECHARGEMENT");
            f.SetLine(2, "");
            f.SetLine(3, "");
            f.SetLine(4, "");
            f.StartModal(MediaPortal.GUI.Library.GUIWindowManager.ActiveWindow);
            f.SetPercentage(0);
            f.Progress();
            f.ShowProgressBar(true);
            if (_Parent.Proxy == true)
            {
                WEBCLIENT_Client.Proxy = new System.Net.WebProxy("http://" + _Parent.SMC_Configuration.Proxy + "/");
            }
            // The streams and the dialog are closed in finally, so a failed download leaves no
            // file open and no dialog on screen.
            STREAM_Local = null;
            STREAM_Web = null;
            try
            {
                // This separate request only reads Content-Length for the progress bar and is
                // closed at once; the body itself is fetched again through the WebClient below.
                HTTP_Req = (HttpWebRequest)System.Net.WebRequest.Create(STR_PARAM1);
                HTTP_Resp = (HttpWebResponse)HTTP_Req.GetResponse();
                HTTP_Resp.Close();
                // An unknown length (-1), a zero length or one above int.MaxValue sets INT_Taille
                // to 0. The bar then stays at 0% while Progress() still ticks.
                if (HTTP_Resp.ContentLength > 0 && HTTP_Resp.ContentLength <= int.MaxValue)
                {
                    INT_Taille = (int)HTTP_Resp.ContentLength;
                }
                else
                {
                    INT_Taille = 0;
                }
                INT_Pos = 0;
                // FileMode.Create truncates an existing file, so a poster already at the target
                // path is replaced.
                STREAM_Web = WEBCLIENT_Client.OpenRead(STR_PARAM1);
                STREAM_Local = new FileStream(STR_PARAM2, FileMode.Create, FileAccess.Write, FileShare.None);
                INT_Stream = 0;
                buffer = new byte[8192];
                INT_Stream = STREAM_Web.Read(buffer, 0, buffer.Length);
                // Copies in chunks of up to 8192 bytes until Read returns 0, which marks the end
                // of the stream.
                while (INT_Stream > 0)
                {
                    STREAM_Local.Write(buffer, 0, INT_Stream);
                    INT_Pos = INT_Pos + INT_Stream;
                    if (INT_Taille > 0)
                    {
                        // The +1 in the divisor keeps the value below 100 until the last byte.
                        // With 8191 bytes expected and 4096 received, 4096 / 8192 * 100 = 50%.
                        f.SetPercentage((int)Math.Min(100, Math.Round((double)INT_Pos / ((double)INT_Taille + 1) * 100)));
                    }
                    f.Progress();
                    INT_Stream = STREAM_Web.Read(buffer, 0, buffer.Length);
                }
            }
            finally
            {
                if (STREAM_Local != null)
                    STREAM_Local.Close();
                if (STREAM_Web != null)
                    STREAM_Web.Close();
                f.Close();
            }
        }

        /// <summary>
        /// Rescales the image at STR_PARAM1 to 600 pixels wide, keeping its aspect ratio, and saves
        /// it back over the same path as PNG.
        /// </summary>
        private void Reduire_Image(string STR_PARAM1)
        {
            MediaPortal.GUI.Library.Log.Debug("[SMC] Allocine.vb >> Execution de Reduire_Image()");
			Bitmap OriginalImage;
            Bitmap ResizedImage;
            bool BOOL_Resize = false;
            int INT_height;
            Graphics g;
            bool BOOL_Rien;
            int INT_Secondes;
            int INT_Minutes;
            // ratio = h/l
            OriginalImage = new Bitmap(STR_PARAM1);

            // Height follows the width ratio: a 300 x 450 poster gives 450 * (600 / 300) = 900, so
            // the result is 600 x 900. Smaller images are enlarged the same way.
            INT_height = (int)System.Math.Round(OriginalImage.Height * (600 / (double)OriginalImage.Width));

            ResizedImage = new Bitmap(600, INT_height);

            g = Graphics.FromImage(ResizedImage);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.DrawImage(OriginalImage, new System.Drawing.Rectangle(0, 0, ResizedImage.Width, ResizedImage.Height), new System.Drawing.Rectangle(0, 0, OriginalImage.Width, OriginalImage.Height), GraphicsUnit.Pixel);
            g.Dispose();
            // A Bitmap built from a file keeps that file locked until disposed, so the source must
            // be released before saving over the same path.
            OriginalImage.Dispose();
            INT_Secondes = DateTime.Now.Second;
            INT_Minutes = DateTime.Now.Minute;
            BOOL_Rien = false;
            // Retries the save until it succeeds or about ten seconds have passed. A failed Save
            // is swallowed and tried again at once.
            while (!BOOL_Resize)
            {
                // The clock check only starts once the wall-clock second has changed from the
                // starting second.
                if (!BOOL_Rien & INT_Secondes != DateTime.Now.Second)
                {
                    BOOL_Rien = true;
                }
                if (BOOL_Rien)
                {
                    // Within the same minute, starting at second 5, the limit is reached at second
                    // 16 (16 - 5 = 11 > 10). After a minute change, 60 is added: from second 55,
                    // second 6 gives 6 + 60 - 55 = 11.
                    if (INT_Minutes == DateTime.Now.Minute)
                    {
                        if (DateTime.Now.Second - INT_Secondes > 10)
                        {
                            BOOL_Resize = true;
                        }
                    }
                    else
                    {
                        if (DateTime.Now.Second + 60 - INT_Secondes > 10)
                        {
                            BOOL_Resize = true;
                        }
                    }
                }
                try
                {
                    // When the limit is reached, this save is still tried once in that pass. If it
                    // fails, the loop ends anyway and the file keeps its unscaled content.
                    ResizedImage.Save(STR_PARAM1, System.Drawing.Imaging.ImageFormat.Png);
                    BOOL_Resize = true;
                }
                catch (Exception)
                {
                }
            }
            ResizedImage.Dispose();
        }

        /// <summary>
        /// Searches films for the video at STR_PARAM1. It writes the chosen film's synopsis into
        /// "&lt;path&gt;.smc", stores its poster as "&lt;path&gt;.j.smc" and updates the explorer
        /// entry. With no result, it shows an OK dialog instead.
        /// </summary>
        public void Recherche_Film(string STR_PARAM1)
        {
            MediaPortal.GUI.Library.Log.Debug("[SMC] Allocine.vb >> Execution de Recherche_Film()");
			int INT_Boul;
            int INT_i;
            STRUC_Allocine[] TAB_STRUC_Allocine = new STRUC_Allocine[0];
            STRUC_Allocine STRUC_Temp;
            string STR_Nom;
            string STR_Synopsis;
            string STR_Titre;
            Gestion_XML.STRUC_XML_smc STRUC_Smc;
            XmlNodeList XMLLST_xmlLst;
            XmlNodeList XMLLST_xmlLst1;
            XmlDocument XMLDOC_doc = new XmlDocument();
            XmlDocument XMLDOC_doc1 = new XmlDocument();
            XmlNodeList XMLLST_xmlLst2;
            MediaPortal.Dialogs.GUIDialogMenu MENU_Menu;
            MediaPortal.Dialogs.GUIDialogOK ERREUR;
            // Keeps the text after the last path separator and drops everything from the last dot.
            // "D:\Films\Name.2010.avi" gives "Name.2010". A path without a separator is used
            // whole, since -1 + 1 = 0.
            STR_Nom = STR_PARAM1.Substring(STR_PARAM1.LastIndexOf(Path.DirectorySeparatorChar) + 1);

            // A name without a dot is kept as it is.
            if (STR_Nom.IndexOf(".", StringComparison.Ordinal) >= 0)
            {
                STR_Nom = STR_Nom.Substring(0, STR_Nom.LastIndexOf(".", StringComparison.Ordinal));
            }

            // An "&" is searched as " et "; the name is escaped, so "#", "+", "%" or "?" in it reach
            // the query as typed.
            STR_Nom = STR_Nom.Replace("&", " et ");

            // The partner value in the query is sent as written.
            XMLDOC_doc.LoadXml(HTTP_Requete("http://api.allocine.fr/xml/search?q=" + Uri.EscapeDataString(STR_Nom) + "&partner=YOUR_PARTNER_ID").ToString());
            // Only "movie" elements are read here; other result kinds in the same response are
            // ignored.
            XMLLST_xmlLst = XMLDOC_doc.GetElementsByTagName("movie");
            if (XMLLST_xmlLst.Count > 0)
            {
                for (INT_Boul = 0; INT_Boul <= XMLLST_xmlLst.Count - 1; INT_Boul++)
                {
                    XMLLST_xmlLst1 = XMLLST_xmlLst[INT_Boul].ChildNodes;
                    Array.Resize(ref TAB_STRUC_Allocine, TAB_STRUC_Allocine.Length + 1);
                    // Each movie element must carry a "code" attribute; without one,
                    // Attributes["code"] is null and reading Value throws.
                    TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Id = XMLLST_xmlLst[INT_Boul].Attributes["code"].Value;
					for (INT_i = 0; INT_i <= XMLLST_xmlLst1.Count - 1; INT_i++)
                    {
                        // originalTitle and title both write Titre, so whichever comes later among
                        // the children is the one shown. A poster child must have an href
                        // attribute.
                        switch (XMLLST_xmlLst1[INT_i].Name)
                        {
                            case "originalTitle":
                                TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Titre = XMLLST_xmlLst1[INT_i].InnerText;
								break;
                            case "title":
                                TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Titre = XMLLST_xmlLst1[INT_i].InnerText;
								break;
                            case "productionYear":
                                TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Annee = XMLLST_xmlLst1[INT_i].InnerText;
								break;
                            case "poster":
                                TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Image = XMLLST_xmlLst1[INT_i].Attributes["href"].InnerText;
								break;
                        }
                    }
                }
                
                MENU_Menu = (MediaPortal.Dialogs.GUIDialogMenu)MediaPortal.GUI.Library.GUIWindowManager.GetWindow((int)MediaPortal.GUI.Library.GUIWindow.Window.WINDOW_DIALOG_MENU);
                MENU_Menu.ShowQuickNumbers = false;
                MENU_Menu.SetHeading(STR_Nom);

                // With three or more results, the second and the last entries trade places before
                // listing. For results A, B, C, D, the menu shows A, D, C, B. With one or two
                // results, the order is kept.
                if (TAB_STRUC_Allocine.Length > 2)
                {
                    STRUC_Temp.Annee = TAB_STRUC_Allocine[1].Annee;
                    STRUC_Temp.Id = TAB_STRUC_Allocine[1].Id;
                    STRUC_Temp.Image = TAB_STRUC_Allocine[1].Image;
                    STRUC_Temp.Titre = TAB_STRUC_Allocine[1].Titre;
                    TAB_STRUC_Allocine[1].Annee = TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Annee;
                    TAB_STRUC_Allocine[1].Id = TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Id;
                    TAB_STRUC_Allocine[1].Image = TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Image;
                    TAB_STRUC_Allocine[1].Titre = TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Titre;
                    TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Annee = STRUC_Temp.Annee;
                    TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Id = STRUC_Temp.Id;
                    TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Image = STRUC_Temp.Image;
                    TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Titre = STRUC_Temp.Titre;
                }

                // Items are added in array order, so the menu's selected index addresses
                // TAB_STRUC_Allocine directly. A year that is empty or "0" is left out of the
                // label.
                for (INT_Boul = 0; INT_Boul <= TAB_STRUC_Allocine.Length - 1; INT_Boul++)
                {
                    STR_Titre = TAB_STRUC_Allocine[INT_Boul].Titre;
                    if (!string.IsNullOrEmpty(TAB_STRUC_Allocine[INT_Boul].Annee) & TAB_STRUC_Allocine[INT_Boul].Annee != "0")
                    {
                        STR_Titre = STR_Titre + " (" + TAB_STRUC_Allocine[INT_Boul].Annee + ")";
                    }
                    MENU_Menu.Add(STR_Titre);
                }

                MENU_Menu.DoModal(MediaPortal.GUI.Library.GUIWindowManager.ActiveWindow);

                // A negative index means the menu was closed without a choice, and nothing is
                // fetched or written.
                if (MENU_Menu.SelectedLabel >= 0)
                {
                    // Fetches the chosen film's details by its code. If several synopsis children
                    // exist, the last one wins; if there are none, an empty synopsis is written.
                    XMLDOC_doc1.LoadXml(HTTP_Requete("http://api.allocine.fr/xml/movie?code=" + TAB_STRUC_Allocine[MENU_Menu.SelectedLabel].Id + "&partner=YOUR_PARTNER_ID").ToString());
                    XMLLST_xmlLst2 = XMLDOC_doc1.GetElementsByTagName("movie");
                    STR_Synopsis = "";
                    if (XMLLST_xmlLst2.Count > 0)
                    {
                        XMLLST_xmlLst1 = XMLLST_xmlLst2[0].ChildNodes;
                        for (INT_Boul = 0; INT_Boul <= XMLLST_xmlLst1.Count - 1; INT_Boul++)
                        {
                            if (XMLLST_xmlLst1[INT_Boul].Name == "synopsis")
                            {
                                STR_Synopsis = XMLLST_xmlLst1[INT_Boul].InnerText;
                            }
                        }
                    }
                    // The old poster is removed first, so a result with no poster URL leaves no
                    // image rather than the previous one.
                    if (File.Exists(STR_PARAM1 + ".j.smc"))
                    {
                        File.Delete(STR_PARAM1 + ".j.smc");
                    }
                    if (!string.IsNullOrEmpty(TAB_STRUC_Allocine[MENU_Menu.SelectedLabel].Image))
                    {
                        HTTP_Telecharger(TAB_STRUC_Allocine[MENU_Menu.SelectedLabel].Image, STR_PARAM1 + ".j.smc");
                    }
                    // Only a file that the download actually produced is rescaled.
                    if (File.Exists(STR_PARAM1 + ".j.smc"))
                    {
                        Reduire_Image(STR_PARAM1 + ".j.smc");
                    }
                    MediaPortal.GUI.Library.GUITextureManager.Clear();
                    // A missing or unreadable record comes back as null and starts from default
                    // values. Only Synopsis is set before the record is written back.
                    object OBJ_Smc = _Parent.SMC_Gestion_XML.LireElements(STR_PARAM1 + ".smc");
                    if (OBJ_Smc == null)
                    {
                        STRUC_Smc = default(Gestion_XML.STRUC_XML_smc);
                    }
                    else
                    {
                        STRUC_Smc = (Gestion_XML.STRUC_XML_smc)OBJ_Smc;
                    }

					STRUC_Smc.Synopsis = STR_Synopsis;
                    _Parent.SMC_Gestion_XML.EcrireElements(STR_PARAM1 + ".smc", STRUC_Smc);
                    // Updates the cached entry at the explorer's current absolute position, so
                    // this assumes STR_PARAM1 is that file; the view is redrawn afterwards.
                    _Parent.SMC_Explorer.VideoElements[_Parent.SMC_Explorer.INT_Fichier_PositionAbsolue].Synopsis = STRUC_Smc.Synopsis;
                    _Parent.SMC_Explorer.EXPLORER_Rafraichir();
                }
            }
            else
            {
                // The no-result dialog appears only when the search returned no movie element at
                // all.
                ERREUR = (MediaPortal.Dialogs.GUIDialogOK)MediaPortal.GUI.Library.GUIWindowManager.GetWindow((int)MediaPortal.GUI.Library.GUIWindow.Window.WINDOW_DIALOG_OK);
                ERREUR.SetHeading("Recherche:");
                ERREUR.SetLine(1, "Aucun résultat trouvé");
                ERREUR.DoModal(MediaPortal.GUI.Library.GUIWindowManager.ActiveWindow);
            }

        }

        /// <summary>
        /// Same flow as Recherche_Film, but over "tvseries" elements with "yearStart" as the year.
        /// Only the poster is saved; no synopsis or .smc record is written.
        /// </summary>
        public void Recherche_Serie(string STR_PARAM1)
        {
            MediaPortal.GUI.Library.Log.Debug("[SMC] Allocine.vb >> Execution de Recherche_Serie()");
			int INT_Boul;
            int INT_i;
            STRUC_Allocine[] TAB_STRUC_Allocine = new STRUC_Allocine[0];
            STRUC_Allocine STRUC_Temp;
            string STR_Nom;
            string STR_Titre;
            XmlNodeList XMLLST_xmlLst;
            XmlNodeList XMLLST_xmlLst1;
            XmlDocument XMLDOC_doc = new XmlDocument();
            XmlDocument XMLDOC_doc1 = new XmlDocument();
            MediaPortal.Dialogs.GUIDialogMenu MENU_Menu;
            MediaPortal.Dialogs.GUIDialogOK ERREUR;
            STR_Nom = STR_PARAM1.Substring(STR_PARAM1.LastIndexOf(Path.DirectorySeparatorChar) + 1);

            if (STR_Nom.IndexOf(".", StringComparison.Ordinal) >= 0)
            {
                STR_Nom = STR_Nom.Substring(0, STR_Nom.LastIndexOf(".", StringComparison.Ordinal));
            }
            STR_Nom = STR_Nom.Replace("&", " et ");
            XMLDOC_doc.LoadXml(HTTP_Requete("http://api.allocine.fr/xml/search?q=" + Uri.EscapeDataString(STR_Nom) + "&partner=YOUR_PARTNER_ID").ToString());
            // Series results are "tvseries" elements in the same search response that films use.
            XMLLST_xmlLst = XMLDOC_doc.GetElementsByTagName("tvseries");
            if (XMLLST_xmlLst.Count > 0)
            {
                for (INT_Boul = 0; INT_Boul <= XMLLST_xmlLst.Count - 1; INT_Boul++)
                {
                    XMLLST_xmlLst1 = XMLLST_xmlLst[INT_Boul].ChildNodes;
                    Array.Resize(ref TAB_STRUC_Allocine, TAB_STRUC_Allocine.Length + 1);
                    TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Id = XMLLST_xmlLst[INT_Boul].Attributes["code"].Value;
                    for (INT_i = 0; INT_i <= XMLLST_xmlLst1.Count - 1; INT_i++)
                    {
                        switch (XMLLST_xmlLst1[INT_i].Name)
                        {
                            case "originalTitle":
                                TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Titre = XMLLST_xmlLst1[INT_i].InnerText;
								break;
                            case "title":
                                TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Titre = XMLLST_xmlLst1[INT_i].InnerText;
								break;
                            case "yearStart":
                                TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Annee = XMLLST_xmlLst1[INT_i].InnerText;
								break;
                            case "poster":
                                TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Image = XMLLST_xmlLst1[INT_i].Attributes["href"].InnerText;
								break;
                        }
                    }
                }

                MENU_Menu = (MediaPortal.Dialogs.GUIDialogMenu)MediaPortal.GUI.Library.GUIWindowManager.GetWindow((int)MediaPortal.GUI.Library.GUIWindow.Window.WINDOW_DIALOG_MENU);

                MENU_Menu.ShowQuickNumbers = false;
                MENU_Menu.SetHeading(STR_Nom);

                // Same reordering as in the film search: the second and last of three or more
                // results are swapped.
                if (TAB_STRUC_Allocine.Length > 2)
                {
                    STRUC_Temp.Annee = TAB_STRUC_Allocine[1].Annee;
                    STRUC_Temp.Id = TAB_STRUC_Allocine[1].Id;
                    STRUC_Temp.Image = TAB_STRUC_Allocine[1].Image;
                    STRUC_Temp.Titre = TAB_STRUC_Allocine[1].Titre;
                    TAB_STRUC_Allocine[1].Annee = TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Annee;
                    TAB_STRUC_Allocine[1].Id = TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Id;
                    TAB_STRUC_Allocine[1].Image = TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Image;
                    TAB_STRUC_Allocine[1].Titre = TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Titre;
                    TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Annee = STRUC_Temp.Annee;
                    TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Id = STRUC_Temp.Id;
                    TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Image = STRUC_Temp.Image;
                    TAB_STRUC_Allocine[TAB_STRUC_Allocine.Length - 1].Titre = STRUC_Temp.Titre;
                }

                for (INT_Boul = 0; INT_Boul <= TAB_STRUC_Allocine.Length - 1; INT_Boul++)
                {
                    STR_Titre = TAB_STRUC_Allocine[INT_Boul].Titre;
                    if (!string.IsNullOrEmpty(TAB_STRUC_Allocine[INT_Boul].Annee) & TAB_STRUC_Allocine[INT_Boul].Annee != "0")
                    {
                        STR_Titre = STR_Titre + " (" + TAB_STRUC_Allocine[INT_Boul].Annee + ")";
                    }
                    MENU_Menu.Add(STR_Titre);
                }

                MENU_Menu.DoModal(MediaPortal.GUI.Library.GUIWindowManager.ActiveWindow);

                // Only the poster changes here; the explorer is refreshed without touching its
                // cached entry.
                if (MENU_Menu.SelectedLabel >= 0)
                {
                    if (File.Exists(STR_PARAM1 + ".j.smc"))
                    {
                        File.Delete(STR_PARAM1 + ".j.smc");
                    }
                    if (!string.IsNullOrEmpty(TAB_STRUC_Allocine[MENU_Menu.SelectedLabel].Image))
                    {
                        HTTP_Telecharger(TAB_STRUC_Allocine[MENU_Menu.SelectedLabel].Image, STR_PARAM1 + ".j.smc");
                    }
                    if (File.Exists(STR_PARAM1 + ".j.smc"))
                    {
                        Reduire_Image(STR_PARAM1 + ".j.smc");
                    }
                    MediaPortal.GUI.Library.GUITextureManager.Clear();
                    _Parent.SMC_Explorer.EXPLORER_Rafraichir();
                }
            }
            else
            {
                ERREUR = (MediaPortal.Dialogs.GUIDialogOK)MediaPortal.GUI.Library.GUIWindowManager.GetWindow((int)MediaPortal.GUI.Library.GUIWindow.Window.WINDOW_DIALOG_OK);
                ERREUR.SetHeading("Recherche:");
                ERREUR.SetLine(1, "Aucun résultat trouvé");
                ERREUR.DoModal(MediaPortal.GUI.Library.GUIWindowManager.ActiveWindow);
            }
        }
    }
}
