/*
 * Exercises SMC's context menus on files and folders. Menu queues answers with Give before
 * pressing the context-menu key, because the menu and any dialog it opens use those answers in
 * order: first the index of the menu entry, then a confirmation or a new name. Shown collects the
 * text of every dialog in the order they appear, so its indices count the menus as well as the
 * confirmations and keyboards that follow them. The assertions then compare the files on disk, the
 * rows and the icons.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using Action = MediaPortal.GUI.Library.Action;

namespace Tests
{
    public class MenuTests : HostTest
    {
        private void Menu(params object[] answers)
        {
            foreach (object answer in answers)
                Give(answer);
            Press(Action.ActionType.ACTION_CONTEXT_MENU);
        }

        [Fact]
        public void AVideoIsMarkedWatchedThenNotWatched()
        {
            string video = Write(@"Films/Alien.avi");
            StartSmc("Films");
            Open("Films");

            // Index 3 of the file menu is the watched toggle. It sets VU to 2 and shows the
            // watched icon in column 3 of row 0.
            Menu(3);
            Assert.Equal("2", Record(video).Element("VU").Value);
            Assert.Equal(@"SMC\vu.png", Icon(0, 3));

            Menu(3);
            Assert.Equal("0", Record(video).Element("VU").Value);
            Assert.Equal("", Icon(0, 3));
            // Here Shown holds only the two menus, and the second menu offers the reverse toggle
            // at the same index.
            Assert.Equal("Alien\n> RECHERCHE FILM ALLOCINE\n  DEPLACER\n  SUPPRIMER\n  MARQUER COMME VU\n  RENOMMER", Shown[0]);
            Assert.EndsWith("MARQUER COMME NON VU\n  RENOMMER", Shown[1]);
        }

        [Fact]
        public void AVideoIsDeletedWithItsSideFilesOnlyOnceConfirmed()
        {
            string video = Write(@"Films/Alien.avi");
            Write(@"Films/Alien.avi.smc", "<SMC><VU>2</VU></SMC>");
            Write(@"Films/Alien.avi.j.smc", "");
            Write(@"Films/Brazil.avi");
            StartSmc("Films");
            Open("Films");

            // Index 2 is the delete entry. The queued false answers the confirmation, whose
            // default is the bracketed NON.
            Menu(2, false);
            Assert.True(File.Exists(video));
            Assert.Equal("SUPPRESSION\nVOULEZ VOUS VRAIMENT SUPPRIMER:\nALIEN.AVI\n OUI   [NON]", Shown[1]);

            // Once the delete is confirmed, the record and the .j.smc side file are removed along
            // with the video.
            Menu(2, true);
            Assert.Equal(new[] { "Brazil.avi" }, Directory.GetFiles(Share("Films")).Select(Path.GetFileName));
            Assert.Equal(new[] { "Brazil" }, Rows());
        }

        [Fact]
        public void ADeleteInAScrolledListLeavesTheEntryBeforeItUnderTheCursor()
        {
            List<string> clips = Enumerable.Range(1, 20).Select(clip => $"Clip{clip:00}").ToList();
            clips.ForEach(clip => Write($"Films/{clip}.avi"));
            StartSmc("Films");
            Open("Films");

            // Sixteen steps down and then fourteen up leave the cursor on Clip03, index 2, at the
            // top of the 15 visible rows. Deleting it puts Clip02 under the cursor on row 0, with
            // Clip02 to Clip17 showing.
            Press(Action.ActionType.ACTION_MOVE_DOWN, 16);
            Press(Action.ActionType.ACTION_MOVE_UP, 14);
            Menu(2, true);
            clips.RemoveAt(2);
            Assert.Equal(clips.Skip(1).Take(15), Rows());
            Assert.Equal(0, CursorRow);

            // Twenty steps down stop at the last entry, Clip20. After it is deleted, Clip19 is
            // under the cursor on the last visible row, 14, and the list is scrolled to start at
            // Clip05.
            Press(Action.ActionType.ACTION_MOVE_DOWN, 20);
            Menu(2, true);
            clips.RemoveAt(18);
            Assert.Equal(clips.Skip(3), Rows());
            Assert.Equal(14, CursorRow);
            Assert.Equal(clips, Directory.GetFiles(Share("Films")).Select(Path.GetFileNameWithoutExtension).OrderBy(clip => clip));
        }

        [Fact]
        public void AFolderLosesItsCoverThenIsDeletedOnlyOnceConfirmed()
        {
            string folder = Share(@"Films/Saga");
            Write(@"Films/Saga/Episode.avi");
            string cover = Write(@"Films/Saga.j.smc", "");
            Write(@"Films/Zorro.avi");
            StartSmc("Films");
            Open("Films");

            // Index 1 of this first folder menu must remove the cover file and clear the shown
            // cover.
            Menu(1);
            Assert.False(File.Exists(cover));
            Assert.Equal("", Cover);

            Menu(2, false);
            Assert.True(Directory.Exists(folder));

            Menu(2, true);
            Assert.False(Directory.Exists(folder));
            Assert.Equal(new[] { "Zorro" }, Rows());
            // Shown[1] is the menu of the second call. It opens after the cover is gone and has
            // the delete entry at index 2.
            Assert.Equal("Saga\n> RECHERCHE SERIETV ALLOCINE\n  RENOMMER LE REPERTOIRE\n  SUPPRIMER LE REPERTOIRE", Shown[1]);
        }

        [Fact]
        public void AFileAndAFolderAreRenamedWithTheirSideFiles()
        {
            Write(@"Films.HD/Alien.avi");
            Write(@"Films.HD/Alien.avi.smc", "<SMC><VU>2</VU></SMC>");
            Write(@"Films.HD/Alien.avi.j.smc", "");
            Write(@"Films.HD/Saga/Episode.avi");
            Write(@"Films.HD/Saga.j.smc", "");
            StartSmc("Films.HD");
            Open("Films.HD");

            // Index 4 renames the file. Saga still has its cover, so its menu has one more entry
            // than the three listed in the cover test, and there index 2 renames it.
            Menu(4, "Nouveau");
            Press(Action.ActionType.ACTION_MOVE_DOWN);
            Menu(2, "Feuilleton");

            Assert.Equal(new[] { "Feuilleton", "Feuilleton.j.smc", "Nouveau.avi", "Nouveau.avi.j.smc", "Nouveau.avi.smc" },
                Directory.GetFileSystemEntries(Share("Films.HD")).Select(Path.GetFileName).OrderBy(name => name, System.StringComparer.Ordinal));
            // Renamed rows keep their places instead of being sorted again.
            Assert.Equal(new[] { "Nouveau", "Feuilleton" }, Rows());
            // The keyboard dialog starts from the old name with a trailing underscore.
            Assert.Equal("\nAlien_", Shown[1]);
        }

        [Fact]
        public void AnEmptyOrCancelledNameRenamesNothing()
        {
            Write(@"Films/Alien.avi");
            StartSmc("Films");
            Open("Films");

            // An empty name and a null, cancelled name are both ignored.
            Menu(4, "");
            Menu(4, null);

            Assert.Equal(new[] { "Alien.avi" }, Directory.GetFileSystemEntries(Share("Films")).Select(Path.GetFileName));
            Assert.Equal(new[] { "Alien" }, Rows());
        }

        [Fact]
        public void AVideoMovesWithItsSideFilesToTheParentASiblingOrAnotherShare()
        {
            Write(@"Films/Action/Alien.avi");
            Write(@"Films/Action/Alien.avi.smc", "<SMC><VU>2</VU></SMC>");
            Write(@"Films/Action/Brazil.avi");
            Directory.CreateDirectory(Share(@"Films/Drame"));
            Write(@"Films/Zorro.avi");
            StartSmc("Films", "Series");
            Open("Films");
            Open("Action");

            // Index 1 is the move entry. The destination list shows the parent as ..\ and also the
            // parent's other subfolders.
            Give(1);
            Choose(@"..\");
            Press(Action.ActionType.ACTION_CONTEXT_MENU);
            Assert.Equal(new[] { "Brazil" }, Rows());
            Give(1);
            Choose(@"..\Drame");
            Press(Action.ActionType.ACTION_CONTEXT_MENU);
            Assert.Equal(new string[0], Rows());
            // PREV_ITEM goes back to the share root, where four steps down end on Zorro. From
            // there, ..\ leads to the other shares.
            Press(Action.ActionType.ACTION_PREV_ITEM);
            Press(Action.ActionType.ACTION_MOVE_DOWN, 4);
            Give(1);
            Choose(@"..\Series");
            Press(Action.ActionType.ACTION_CONTEXT_MENU);

            Assert.Equal(new[] { "Alien.avi", "Alien.avi.smc" }, Directory.GetFiles(Share("Films")).Select(Path.GetFileName).OrderBy(name => name, System.StringComparer.Ordinal));
            Assert.Equal(new[] { "Brazil.avi" }, Directory.GetFiles(Share(@"Films/Drame")).Select(Path.GetFileName));
            Assert.Equal(new[] { "Zorro.avi" }, Directory.GetFiles(Share("Series")).Select(Path.GetFileName));
            Assert.Equal(new[] { "Action", "Alien", "Drame" }, Rows());
            Assert.Equal("DEPLACER: Alien.avi\n> ..\\\n  ..\\Drame", Shown[1]);
        }
    }
}
