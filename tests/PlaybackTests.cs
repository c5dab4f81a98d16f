/*
 * Plays videos from SMC through g_Player and checks what each stop writes to the video's record:
 * VU, POSITION, DUREE and, for DVD folders, DVDPOSITION. PlayFor plays for the given number of
 * seconds, and the record read afterwards shows a stop at that point. Choose queues the entry to
 * pick in the resume dialog that the next selection opens.
 */
using System;
using MediaPortal.Player;
using MediaPortal.Util;
using Xunit;
using Action = MediaPortal.GUI.Library.Action;

namespace Tests
{
    public class PlaybackTests : HostTest
    {
        [Fact]
        public void AVideoStoppedPartWayIsOfferedFromWhereItStopped()
        {
            string video = Write(@"Films/Alien.avi");
            StartSmc("Films");
            Open("Films");

            Press(Action.ActionType.ACTION_SELECT_ITEM);
            Assert.Equal(video, g_Player.CurrentFile);
            // Stopping at 40 of 100 seconds marks the video as in progress, with VU 1 and the
            // in-progress icon.
            PlayFor(40);

            Assert.Equal(new[] { "1", "40", "100" }, new[] { Record(video).Element("VU").Value, Record(video).Element("POSITION").Value, Record(video).Element("DUREE").Value });
            Assert.Equal(@"SMC\en_cours.png", Icon(0, 3));

            // The resume entry shows the saved position and the duration as hh:mm:ss, here 40 s
            // and 100 s.
            Choose("DE 00:00:40 SUR 00:01:40");
            Press(Action.ActionType.ACTION_SELECT_ITEM);
            // One second of slack covers the time that passes after the seek.
            Assert.InRange(g_Player.CurrentPosition, 40, 41);
            g_Player.Stop();

            Choose("DU DEBUT");
            Press(Action.ActionType.ACTION_SELECT_ITEM);
            Assert.InRange(g_Player.CurrentPosition, 0, 1);
            g_Player.Stop();

            Choose("ANNULER LA LECTURE");
            Press(Action.ActionType.ACTION_SELECT_ITEM);
            Assert.False(g_Player.Playing);
            Assert.Equal("LIRE A PARTIR:\n> DE 00:00:40 SUR 00:01:40\n  DU DEBUT\n  ANNULER LA LECTURE", Shown[0]);
        }

        [Fact]
        public void AVideoPlayedPastNinetyPercentOrToItsEndIsWatched()
        {
            string alien = Write(@"Films/Alien.avi");
            string brazil = Write(@"Films/Brazil.avi");
            StartSmc("Films");
            Open("Films");

            Press(Action.ActionType.ACTION_SELECT_ITEM);
            // 95 of 100 seconds is past 90 percent, so VU becomes 2 and POSITION is reset to -1.
            PlayFor(95);

            Assert.Equal(new[] { "2", "-1" }, new[] { Record(alien).Element("VU").Value, Record(alien).Element("POSITION").Value });

            Press(Action.ActionType.ACTION_MOVE_DOWN);
            Press(Action.ActionType.ACTION_SELECT_ITEM);
            // Seeking to the very end stops the player and also marks the video as watched.
            g_Player.SeekAbsolute(100);

            Assert.False(g_Player.Playing);
            Assert.Equal("2", Record(brazil).Element("VU").Value);
            Assert.Equal(new[] { @"SMC\vu.png", @"SMC\vu.png" }, new[] { Icon(0, 3), Icon(1, 3) });
        }

        [Fact]
        public void ADvdFolderResumesThroughItsResumeStateAndAnImagePlaysFromTheDriveItIsMountedOn()
        {
            Write(@"Films/Alien/VIDEO_TS/VIDEO_TS.IFO", "length=3600\n");
            string image = Write(@"Films/Brazil.iso", "length=200\n");
            StartSmc("Films");
            Open("Films");

            Press(Action.ActionType.ACTION_SELECT_ITEM);
            Assert.EndsWith(@"Alien\VIDEO_TS\VIDEO_TS.IFO", g_Player.CurrentFile);
            PlayFor(600);
            // A DVD folder keeps its resume state in the folder's record as base64 bytes. Their
            // first eight bytes decode as a double holding the 600 seconds.
            string state = Record(Share(@"Films/Alien")).Element("DVDPOSITION").Value;
            Assert.Equal(600, BitConverter.ToDouble(Convert.FromBase64String(state), 0), 0);

            Choose("DE 00:10:00 SUR 01:00:00");
            Press(Action.ActionType.ACTION_SELECT_ITEM);
            Assert.InRange(g_Player.CurrentPosition, 600, 601);
            g_Player.SeekAbsolute(3600);
            Assert.Equal("2", Record(Share(@"Films/Alien")).Element("VU").Value);

            Press(Action.ActionType.ACTION_MOVE_DOWN);
            Press(Action.ActionType.ACTION_SELECT_ITEM);
            Assert.Equal(image, DaemonTools.MountedImage);
            Assert.Equal(new object[] { @"E:\VIDEO_TS\VIDEO_TS.IFO", 200.0 }, new object[] { g_Player.CurrentFile, g_Player.Duration });
        }
    }
}
