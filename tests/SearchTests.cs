/*
 * Runs SMC's film and series searches against a local Server started on a free loopback port, and
 * StartHost gets that address as its first setting. Each test writes videos and opens the Films
 * share. It then uses Search to move onto an entry, queue the search entry of its context menu
 * along with the answers for the result dialogs, and open the menu. The assertions check the
 * result lists in Shown and the poster and synopsis written beside the video.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using AllocineStandIn;
using Xunit;
using Action = MediaPortal.GUI.Library.Action;

namespace Tests
{
    /// <summary>The searches, through the stand-in for the film database that the proxy setting points at.</summary>
    public class SearchTests : HostTest
    {
        private readonly Server _database;
        private readonly int _port;

        public SearchTests()
        {
            // Binding to port 0 lets the system pick a free port. The port is read and then
            // released so the Server can listen on it.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            _port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            _database = new Server(_port);
        }

        public override void Dispose()
        {
            // The Server is disposed first, and the base class's own cleanup runs after it.
            _database.Dispose();
            base.Dispose();
        }

        private void OpenFilms()
        {
            StartHost("127.0.0.1:" + _port, "Films");
            Press(Action.ActionType.ACTION_SELECT_ITEM);
            Open("Films");
        }

        /// <summary>Runs the search of an entry's context menu, with the answers the search's dialogs get.</summary>
        private void Search(string name, System.Action answer)
        {
            // With the few entries used here, fifteen steps up reach the first row. The entry's
            // index in the rows then gives the number of steps down, and Give(0) picks the search
            // entry.
            Press(Action.ActionType.ACTION_MOVE_UP, 15);
            Press(Action.ActionType.ACTION_MOVE_DOWN, System.Array.IndexOf(Rows(), name));
            Give(0);
            answer();
            Press(Action.ActionType.ACTION_CONTEXT_MENU);
        }

        [Fact]
        public void TheFilmChosenAmongSeveralGetsItsPosterAndSynopsis()
        {
            string video = Write(@"Films/Alien.avi");
            Write(@"Films/Alien.avi.smc", "<SMC><VU>1</VU><POSITION>40</POSITION><DVDPOSITION /><DUREE>100</DUREE><SYNOPSIS /></SMC>");
            OpenFilms();

            Search("Alien", () => Choose("Aliens, le retour (1986)"));

            Assert.Equal("Alien\n> Alien, le huitième passager (1979)\n  Alien 3 (1992)\n  Aliens, le retour (1986)", Shown[1]);
            using (var poster = new Bitmap(new MemoryStream(File.ReadAllBytes(video + ".j.smc"))))
                Assert.Equal(new Size(600, 800), poster.Size);
            string synopsis = "Seule survivante, Ripley retourne sur la planète avec une troupe de soldats.";
            // The synopsis is added to the existing record, and VU and POSITION keep their values.
            Assert.Equal(new[] { synopsis, "1", "40" }, new[] { Record(video).Element("SYNOPSIS").Value, Record(video).Element("VU").Value, Record(video).Element("POSITION").Value });
            Assert.Equal(synopsis, Synopsis);
        }

        [Fact]
        public void TheSeriesSearchOnAFolderSavesItsPosterOnly()
        {
            string folder = Share(@"Films/Kaamelott");
            Write(@"Films/Kaamelott/Livre1.avi");
            OpenFilms();

            Search("Kaamelott", () => Give(0));

            Assert.Equal("Kaamelott\n> Kaamelott (2005)", Shown[1]);
            // A folder gets only its poster, as a .j.smc file beside it, and no record.
            Assert.True(File.Exists(folder + ".j.smc"));
            Assert.False(File.Exists(folder + ".smc"));
        }

        [Fact]
        public void NoMatchIsToldACancelledChoiceWritesNothingAndLaterRequestsStillGetAnswers()
        {
            string video = Write(@"Films/Brazil.avi");
            Write(@"Films/Inconnu.avi");
            OpenFilms();

            // When there is no match, the result box is answered with true. With -1 the Brazil
            // choice is cancelled and nothing is written.
            Search("Inconnu", () => Give(true));
            Search("Brazil", () => Give(-1));

            Assert.Equal("Recherche:\nAucun résultat trouvé", Shown[1]);
            Assert.Equal("Brazil\n> Brazil (1985)", Shown[3]);
            Assert.Equal(new[] { "Brazil.avi", "Inconnu.avi" }, Directory.GetFiles(Share("Films")).Select(Path.GetFileName).OrderBy(file => file));

            // A search made after those still gets its answer and saves both the poster and the
            // synopsis.
            Search("Brazil", () => Give(0));
            Assert.True(File.Exists(video + ".j.smc"));
            Assert.StartsWith("Un petit fonctionnaire", Record(video).Element("SYNOPSIS").Value);
        }
    }
}
