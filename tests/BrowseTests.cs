/*
 * Drives the SMC plug-in through the host with key actions over share folders built on disk, and
 * checks what its browse screen then shows. The cases cover sorted rows with their type and state
 * icons, colours and synopsis taken from .smc files, paging past fifteen rows, going back up,
 * covers, and the clock.
 */
using System;
using System.IO;
using MediaPortal.GUI.Library;
using Xunit;
using Action = MediaPortal.GUI.Library.Action;

namespace Tests
{
    public class BrowseTests : HostTest
    {
        /// <summary>
        /// These are the contents of an item's .smc file. As the first test expects, VU 2 with this
        /// text marks an item as watched (vu.png), and VU 1 with a position marks it in progress
        /// (en_cours.png).
        /// </summary>
        private const string Watched = "<SMC><VU>2</VU><POSITION>-1</POSITION><DVDPOSITION /><DUREE>-1</DUREE><SYNOPSIS>Vu hier</SYNOPSIS></SMC>";
        private const string InProgress = "<SMC><VU>1</VU><POSITION>40</POSITION><DVDPOSITION /><DUREE>100</DUREE><SYNOPSIS /></SMC>";

        [Fact]
        public void AShareListsItsFoldersDiscsAndVideosSortedWithTheirState()
        {
            Directory.CreateDirectory(Share(@"Films/Dossier"));
            Write(@"Films/Film_DVD/VIDEO_TS/VIDEO_TS.IFO");
            Write(@"Films/Film_DVD.smc", InProgress);
            Write(@"Films/brazil.ISO");
            Write(@"Films/Alien.AVI");
            Write(@"Films/Alien.AVI.smc", Watched);
            Write(@"Films/casino.mkv");
            Write(@"Films/notes.txt");
            StartSmc("Films");

            Open("Films");

            Assert.Equal("Films", Title);
            // Extensions are dropped, notes.txt and the .smc files are not listed, and folders
            // sort among the videos without regard to case. A folder holding VIDEO_TS shows as a
            // disc, like the .ISO.
            Assert.Equal(new[] { "Alien", "brazil", "casino", "Dossier", "Film_DVD" }, Rows());
            Assert.Equal(new[] { @"SMC\divx.png", @"SMC\dvd.png", @"SMC\divx.png", @"SMC\repertoire.png", @"SMC\dvd.png" },
                new[] { Icon(0, 1), Icon(1, 1), Icon(2, 1), Icon(3, 1), Icon(4, 1) });
            Assert.Equal(new[] { @"SMC\vu.png", "", "", "", @"SMC\en_cours.png" }, new[] { Icon(0, 3), Icon(1, 3), Icon(2, 3), Icon(3, 3), Icon(4, 3) });
            // Expected colours, in order: watched Alien, plain brazil, in-progress Film_DVD.
            Assert.Equal(new long[] { 0xAA707070, 0xEEAAAAAA, 0xAAAAAAAA }, new[] { Row(0).TextColor, Row(1).TextColor, Row(4).TextColor });
            Assert.Equal("Vu hier", Synopsis);
            // brazil has no .smc file, so its synopsis is empty.
            Press(Action.ActionType.ACTION_MOVE_DOWN);
            Assert.Equal("", Synopsis);
        }

        [Fact]
        public void MoreThanFifteenEntriesScrollWithThePageArrows()
        {
            for (int i = 0; i < 20; i++)
                Write($@"Films/f{i:00}.avi");
            StartSmc("Films");
            Open("Films");
            // Up on the first row stays there, and at the top of the list image 7 is hidden while
            // 8 is shown.
            Press(Action.ActionType.ACTION_MOVE_UP);
            Assert.Equal(0, CursorRow);
            Assert.Equal(new[] { false, true }, new[] { Control<GUIImage>(7).Visible, Control<GUIImage>(8).Visible });

            // Fourteen presses reach row 14 (f14), and the fifteenth scrolls the page by one, so
            // the rows show f01 to f15.
            Press(Action.ActionType.ACTION_MOVE_DOWN, 15);

            Assert.Equal(14, CursorRow);
            Assert.Equal(new[] { "f01", "f15" }, new[] { Row(0).Label, Row(14).Label });
            Assert.Equal(new[] { true, true }, new[] { Control<GUIImage>(7).Visible, Control<GUIImage>(8).Visible });

            // Six more presses would pass the end, so the list stops at f19 after four more
            // scrolls and image 8 hides.
            Press(Action.ActionType.ACTION_MOVE_DOWN, 6);

            Assert.Equal(new[] { "f05", "f19" }, new[] { Row(0).Label, Row(14).Label });
            Assert.Equal(new[] { true, false }, new[] { Control<GUIImage>(7).Visible, Control<GUIImage>(8).Visible });
        }

        [Fact]
        public void BackGoesToTheParentOnTheFolderLeftThenToTheShares()
        {
            Directory.CreateDirectory(Share(@"Films/Action"));
            Directory.CreateDirectory(Share(@"Films/Drame/Anciens"));
            StartSmc("Films", "Series");
            Open("Films");
            Open("Drame");
            Assert.Equal("Drame", Title);
            Assert.Equal(new[] { "Anciens" }, Rows());

            // Back lands on Films with the cursor on Drame, the folder just left.
            Press(Action.ActionType.ACTION_PREV_ITEM);

            Assert.Equal("Films", Title);
            Assert.Equal(1, CursorRow);
            Assert.Equal("Drame", Row(CursorRow).Label);

            Press(Action.ActionType.ACTION_MOVE_LEFT);

            Assert.Equal("Home", Title);
            Assert.Equal(new[] { "Films", "Series" }, Rows());
        }

        [Fact]
        public void ACoverShowsForItsItemAndAFoldersCoverForAllInsideIt()
        {
            Write(@"Films/Saga/Episode.avi");
            Write(@"Films/Saga.j.smc", "");
            Write(@"Films/Alien.avi");
            string alienCover = Write(@"Films/Alien.avi.j.smc", "");
            Write(@"Films/Brazil.avi");
            StartSmc("Archives", "Films");
            Open("Films");
            Assert.Equal(alienCover, Cover);

            Press(Action.ActionType.ACTION_MOVE_DOWN);
            Assert.Equal("", Cover);
            Press(Action.ActionType.ACTION_MOVE_DOWN);
            Assert.Equal(Share("Films/Saga.j.smc"), Cover);

            Press(Action.ActionType.ACTION_SELECT_ITEM);

            Assert.Equal(new[] { "Episode" }, Rows());
            Assert.Equal(Share("Films/Saga.j.smc"), Cover);

            Write(@"Films.j.smc", "");
            // Back on the shares after left from Saga, the cover is empty even though Films.j.smc
            // now exists.
            Press(Action.ActionType.ACTION_MOVE_LEFT, 2);
            Open("Films");
            Press(Action.ActionType.ACTION_MOVE_DOWN, 2);
            Press(Action.ActionType.ACTION_MOVE_LEFT);

            Assert.Equal("", Cover);
        }

        [Fact]
        public void TheClockShowsTheTime()
        {
            StartSmc("Films");
            string shown = Control<GUILabelControl>(5).Label;
            // The previous minute is accepted too, since the minute may turn between when the
            // clock was set and when the test reads the time.
            Assert.Contains(shown, new[] { DateTime.Now.ToString("HH:mm"), DateTime.Now.AddMinutes(-1).ToString("HH:mm") });
        }
    }
}
