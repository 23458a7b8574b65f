/*
 * Runs the built Player as its own dotnet process for each scenario, pipes it text commands such
 * as key names, clicks, slides, holds and waits, and checks the scene and GUI state it prints.
 * Play collects the printout and splits it into blocks. Line picks one object's line out of a
 * block by its path, and Pose parses that line's position and rotation. The constructor removes
 * the prefs file first, so saved settings carry over only between Play calls inside one test,
 * which the preferences test relies on. Block 0 is the start and block i follows command i, and
 * every index below counts that way.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts the Player afresh, with no saved prefs, feeds it commands and reads its printout:
/// one block a command, the first for the start.
/// </summary>
public class PlayerTests
{
    public PlayerTests()
    {
        // xUnit builds a new instance for every test, so this runs before each one. File.Delete
        // does nothing when the file is absent. Without it, a key or style saved by an earlier
        // test would change the start screen.
        File.Delete(PlayerPrefs.file);
    }

    private static string[] Play(params string[] commands)
    {
        // The Player runs from the test output folder, so it finds Player.dll and uses the same
        // prefs file path the tests read and write.
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "Player.dll")
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        using (Process player = Process.Start(start))
        {
            foreach (string command in commands)
            {
                player.StandardInput.WriteLine(command);
            }
            // Closing input marks the end of the commands, so the Player reads no more after the
            // last one.
            player.StandardInput.Close();
            // Reading all output before WaitForExit keeps a full output pipe from blocking the
            // Player while the test waits for it.
            string output = player.StandardOutput.ReadToEnd();
            player.WaitForExit();
            // Any error the Player prints fails the test, whatever the later asserts check.
            Assert.DoesNotContain("error:", output);
            // Text before the first "== " marker is dropped, which makes index 0 the start block.
            return output.Split("== ").Skip(1).ToArray();
        }
    }

    private static string Line(string block, string path)
    {
        // The trailing space keeps "Puppet" from matching "Puppet/pivot". Single throws when the
        // path has no line or more than one, so calling it alone asserts that the object exists.
        return block.Split('\n').Single(line => line.StartsWith(path + " "));
    }

    /// <summary>
    /// The object's local position and rotation: x, y, z, then the three angles.
    /// </summary>
    private static float[] Pose(string block, string path)
    {
        // Groups 1 to 3 are the position and 4 to 6 the angles. The last value of each triple runs
        // up to the closing parenthesis.
        Match pose = Regex.Match(Line(block, path), @" at \(([^,]+), ([^,]+), ([^)]+)\) turned \(([^,]+), ([^,]+), ([^)]+)\)");
        // Group 0 is the whole match and is skipped. The invariant culture reads the decimal point
        // as a dot.
        return pose.Groups.Cast<Group>().Skip(1).Select(group => float.Parse(group.Value, CultureInfo.InvariantCulture)).ToArray();
    }

    [Fact]
    public void StartShowsTheWelcomeAndRegistrationWindowsAndBuildsTheScene()
    {
        string start = Play()[0];
        Assert.Contains("gui window 0 ", start);
        Assert.Contains("gui window 99 ", start);
        string yorick = "Puppet/pivot/yorick/";
        foreach (string path in new string[] { "Main Camera", "Puppet", "Puppet/pivot", "Backdrop", "Backdrop/Fire", "Backdrop/Spectral", "Highlight", "FillLight", "GUI" })
        {
            // Each call throws, and so fails the test, if the object is missing from the start
            // block.
            Line(start, path);
        }
        foreach (string part in "Accessories/crown Accessories/pirate_gear Accessories/horns jaw brow leftMouth rightMouth leftEyelid rightEyelid leftPupil rightPupil leftEyeLight rightEyeLight mask".Split(' '))
        {
            Line(start, yorick + part);
        }
        Assert.Contains("SkinnedMeshRenderer on RGBA(1, 1, 1, 1) [skull, ClassicColor]", Line(start, "Puppet/pivot/yorick"));
    }

    [Fact]
    public void HelpWindowClosesOnSpaceReturnOrOkayAndSlashBringsItBack()
    {
        // The window is gone after space, return and the Okay click, and back after each Slash, so
        // the blocks alternate.
        string[] frames = Play("space", "Slash", "return", "Slash", "click Okay");
        Assert.DoesNotContain("gui window 0 ", frames[1]);
        Assert.Contains("gui window 0 ", frames[2]);
        Assert.DoesNotContain("gui window 0 ", frames[3]);
        Assert.Contains("gui window 0 ", frames[4]);
        Assert.DoesNotContain("gui window 0 ", frames[5]);
    }

    [Fact]
    public void RegistrationChecksTypedKeysAndDemoShowsTheWatermarkWithoutStoringAKey()
    {
        // Block 1 follows typing the key, block 2 an empty type, block 3 the Buy click, and blocks
        // 4 and 5 the Demo click and a one-second wait.
        string[] frames = Play("type MR2-abcdefg-1234", "type", "click Buy", "click Demo", "wait 1");
        Assert.Contains("gui   text field \"MR2-abcdefg-1234\"", frames[1]);
        foreach (string typed in frames.Skip(1).Take(2))
        {
            Assert.Contains("gui   label \"Sample key: MR2-abcdefg-1234\"", typed);
            Assert.Contains("gui   button \"-     Demo     -\"", typed);
        }
        // An empty type command leaves the field empty while the label and Demo button stay.
        Assert.Contains("gui   text field \"\"", frames[2]);
        Assert.Contains("gui open URL http://www.puppet-shop.example", frames[3]);
        foreach (string demo in frames.Skip(4))
        {
            Assert.DoesNotContain("gui window 99 ", demo);
            Assert.Contains("gui label \"DEMO\" (Watermark)", demo);
        }
        // Passes when the prefs file is absent or holds no registration key, so Demo must not save
        // one.
        Assert.False(File.Exists(PlayerPrefs.file) && File.ReadAllText(PlayerPrefs.file).Contains("registrationKey"));
    }

    [Fact]
    public void AWrongStoredKeyIsRefusedAtStart()
    {
        // The stored value is the sample key shown in the registration window, which RegisterTests
        // also expects to be refused.
        File.WriteAllText(PlayerPrefs.file, "registrationKey\ts\tMR2-abcdefg-1234\n");
        string start = Play()[0];
        Assert.Contains("gui window 99 ", start);
        Assert.DoesNotContain("DEMO", start);
    }

    [Fact]
    public void PreferencesOpenEachWindowGoBackAndSaveForTheNextStart()
    {
        Dictionary<string, string> windows = new Dictionary<string, string>
        {
            { "Floating", "hover spookily" },
            { "Background", "atmospheric effects" },
            { "Mask Style", "Choose a style" },
            { "Camera", "is displayed" },
            { "Highlight Color", "color of the highlight light" },
            { "Highlight Position", "position of the highlight light" },
            { "Fill Light Color", "color of the fill light" },
            { "Fill Light Position", "position of the fill light" },
            { "Eye Color", "color of the eyes" },
            { "Pupil Style", "pupil style" },
            { "Accessories", "with accessories" }
        };
        // Escape opens the preferences window, id 10. Each button then gets a click and an OK,
        // which gives two blocks for each window.
        List<string> commands = new List<string> { "Escape" };
        foreach (string button in windows.Keys)
        {
            commands.Add("click " + button);
            commands.Add("click OK");
        }
        commands.AddRange(new string[] { "click Mask Style", "click Bronze", "Escape", "click Done" });
        string[] frames = Play(commands.ToArray());
        Assert.Contains("gui window 10 ", frames[1]);
        int frame = 2;
        // Keys and Values enumerate the same dictionary in the same order, so each fragment lines
        // up with the window its button opened. Block 2 follows the first button click.
        foreach (string fragment in windows.Values)
        {
            Assert.Contains("gui window 11 ", frames[frame]);
            Assert.Contains(fragment, frames[frame]);
            Assert.Contains("gui window 10 ", frames[frame + 1]);
            Assert.DoesNotContain("gui window 11 ", frames[frame + 1]);
            frame += 2;
        }
        // After 11 windows, frame is 24. Block 24 follows the Mask Style click, 25 Bronze, 26 the
        // Escape back to window 10, and 27 Done.
        Assert.Contains("gui window 10 ", frames[frame + 2]);
        // The prefix "gui window 1" also matches 10 and 11, so this shows that every preferences
        // window is closed.
        Assert.DoesNotContain("gui window 1", frames[frame + 3]);

        // The prefs file is not deleted between these two Play calls, so the Bronze chosen above
        // shows at the next start.
        frames = Play("Escape", "Escape");
        Assert.Contains("[skull, Bronze]", Line(frames[0], "Puppet/pivot/yorick"));
        Assert.Contains("gui window 10 ", frames[1]);
        Assert.DoesNotContain("gui window 1", frames[2]);
    }

    [Fact]
    public void FloatingOffSnapsThePuppetToTheOriginAndOnMakesItBob()
    {
        // Block 3 follows the click that turns floating off and block 4 a one-second wait. Block 6
        // follows turning it on again and waiting.
        string[] frames = Play("Escape", "click Floating", "click Enable floating effect", "wait 1", "click Enable floating effect", "wait 1");
        // new float[6] is six zeros, meaning no offset and no turn.
        Assert.Equal(new float[6], Pose(frames[4], "Puppet"));
        Assert.NotEqual(0, Pose(frames[6], "Puppet")[1]);
    }

    [Fact]
    public void BackgroundShowsNeitherFireOrSpectral()
    {
        string[] frames = Play("Escape", "click Background", "click None", "click Flames", "click Spectral fire");
        // Word 1 of each line, after the path, is its active state. These paths hold no spaces, so
        // the index stays right.
        string[] shown = { "inactive inactive", "active inactive", "inactive active" };
        for (int i = 0; i < 3; i++)
        {
            // Blocks 3 to 5 follow the None, Flames and Spectral fire clicks.
            string fire = Line(frames[3 + i], "Backdrop/Fire").Split(' ')[1];
            string spectral = Line(frames[3 + i], "Backdrop/Spectral").Split(' ')[1];
            Assert.Equal(shown[i], fire + " " + spectral);
        }
    }

    [Fact]
    public void MaskStylePutsItsMaterialOnYorickAndTheMask()
    {
        string[] styles = { "Bronze", "White Plastic", "Silver", "Matte Gray", "Gold", "LeatherFace", "Chrome", "Classic Color" };
        string[] frames = Play(new string[] { "Escape", "click Mask Style" }.Concat(styles.Select(style => "click " + style)).ToArray());
        for (int i = 0; i < styles.Length; i++)
        {
            // A button label without its spaces gives the material name, so "Classic Color"
            // becomes ClassicColor, as in the start test.
            string material = styles[i].Replace(" ", string.Empty);
            Assert.Contains("[skull, " + material + "]", Line(frames[3 + i], "Puppet/pivot/yorick"));
            Assert.Contains("[" + material + "]", Line(frames[3 + i], "Puppet/pivot/yorick/mask"));
        }
    }

    [Fact]
    public void CameraSlidersMoveAndRollTheCamera()
    {
        // Pose index 2 is z and index 5 the third angle. Slider 1 at 0 and at 1 puts the camera at
        // z 80 and z 300, and slider 2 at 0.25 rolls it to 90.
        string[] frames = Play("Escape", "click Camera", "slide 1 0", "slide 1 1", "slide 2 0.25");
        Assert.Equal(80, Pose(frames[3], "Main Camera")[2]);
        Assert.Equal(300, Pose(frames[4], "Main Camera")[2]);
        Assert.Equal(90, Pose(frames[5], "Main Camera")[5]);
    }

    [Fact]
    public void HighlightAndFillLightShowTheirColourIntensityAndPosition()
    {
        // Only the last block, after the Center click, is read, so the red colour, its intensity
        // and the Top position must still hold after the later windows.
        string[] frames = Play("Escape", "click Highlight Color", "click Red", "slide 1 0.25", "click OK", "click Highlight Position", "click Top", "click OK",
            "click Fill Light Color", "click Green", "slide 1 0.75", "click OK", "click Fill Light Position", "click Center");
        string last = frames[frames.Length - 1];
        // Slides of 0.25 and 0.75 give intensities x0.5 and x1.5.
        Assert.Contains("light RGBA(1, 0, 0, 1) x0.5", Line(last, "Highlight"));
        Assert.Equal(new float[] { 0, 80, 100, 0, 0, 0 }, Pose(last, "Highlight"));
        Assert.Contains("light RGBA(0, 1, 0, 1) x1.5", Line(last, "FillLight"));
        Assert.Equal(new float[] { 0, 0, 100, 0, 0, 0 }, Pose(last, "FillLight"));
    }

    [Fact]
    public void HoldingShiftOpensTheJawAndLettingGoShutsIt()
    {
        // Index 1 is y. The jaw is at -23.5 at start, at -29.75 after half a second held, and back
        // at -23.5 after half a second released.
        string[] frames = Play("hold LeftShift 0.5", "wait 0.5");
        Assert.Equal(-23.5f, Pose(frames[0], "Puppet/pivot/yorick/jaw")[1]);
        Assert.Equal(-29.75f, Pose(frames[1], "Puppet/pivot/yorick/jaw")[1]);
        Assert.Equal(-23.5f, Pose(frames[2], "Puppet/pivot/yorick/jaw")[1]);
    }

    [Fact]
    public void ArrowsTurnTheHeadAndOppositeArrowsCancel()
    {
        // Skip(3) keeps the three angles. Holding Left turns y by 20. The next block, after Up
        // alone, has y back at 0 and x at -20, so a turn lasts only while its key is held.
        string[] frames = Play("hold LeftArrow 1", "hold UpArrow 1", "hold LeftArrow RightArrow 1");
        Assert.Equal(new float[] { 0, 20, 0 }, Pose(frames[1], "Puppet/pivot").Skip(3));
        Assert.Equal(new float[] { -20, 0, 0 }, Pose(frames[2], "Puppet/pivot").Skip(3));
        Assert.Equal(new float[] { 0, 0, 0 }, Pose(frames[3], "Puppet/pivot").Skip(3));
    }

    [Fact]
    public void MoodKeysMoveBrowAndLipsAndBackslashFadesTheBlocker()
    {
        // Blocks 2, 4 and 6 follow the waits after s, f and d. Precision 1 compares to one decimal
        // place.
        string[] frames = Play("s", "wait 1", "f", "wait 1", "d", "wait 1", "Backslash", "wait 1", "s", "wait 1");
        float[][] browAndLips = { new float[] { 22, -21 }, new float[] { 14, -29 }, new float[] { 18, -25 } };
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(browAndLips[i][0], Pose(frames[2 + 2 * i], "Puppet/pivot/yorick/brow")[1], 1);
            Assert.Equal(browAndLips[i][1], Pose(frames[2 + 2 * i], "Puppet/pivot/yorick/leftMouth")[1], 1);
            Assert.Equal(browAndLips[i][1], Pose(frames[2 + 2 * i], "Puppet/pivot/yorick/rightMouth")[1], 1);
        }
        // Block 7 follows Backslash, 8 its wait and 9 the next s. By block 10 the texture no
        // longer prints.
        Assert.Contains("gui texture cameraBlocker alpha 0.03", frames[7]);
        Assert.Contains("gui texture cameraBlocker alpha 1.00", frames[8]);
        Assert.Contains("gui texture cameraBlocker alpha 0.97", frames[9]);
        Assert.DoesNotContain("cameraBlocker", frames[10]);
    }

    [Fact]
    public void EyelidsBlinkAboutFourSecondsAfterStart()
    {
        // The waits add up to 3.9, 4.25 and 4.75 seconds after start. The lid is at 12, dips below
        // 7.5, then returns to 12.
        string[] frames = Play("wait 3.9", "wait 0.35", "wait 0.5");
        foreach (string eyelid in new string[] { "Puppet/pivot/yorick/leftEyelid", "Puppet/pivot/yorick/rightEyelid" })
        {
            Assert.Equal(12, Pose(frames[1], eyelid)[1]);
            Assert.True(Pose(frames[2], eyelid)[1] < 7.5f);
            Assert.Equal(12, Pose(frames[3], eyelid)[1], 1);
        }
    }

    [Fact]
    public void EyeColourColoursTheEyeLightsAndTheGlowAndBlackTurnsTheGlowOff()
    {
        // Block 3 follows the Red click and block 4 the Black click.
        string[] frames = Play("Escape", "click Eye Color", "click Red", "click Black");
        foreach (string side in new string[] { "left", "right" })
        {
            Assert.Contains("light RGBA(1, 0, 0, 1)", Line(frames[3], "Puppet/pivot/yorick/" + side + "EyeLight"));
            Assert.Contains("ParticleRenderer on RGBA(1, 1, 1, 1) [redGlow]", Line(frames[3], "Puppet/pivot/yorick/" + side + "Pupil"));
            Assert.Contains("light RGBA(0, 0, 0, 1)", Line(frames[4], "Puppet/pivot/yorick/" + side + "EyeLight"));
            Assert.Contains("ParticleRenderer off", Line(frames[4], "Puppet/pivot/yorick/" + side + "Pupil"));
        }
    }

    [Fact]
    public void PupilStyleHidesOrColoursThePupils()
    {
        string[] frames = Play("Escape", "click Pupil Style", "click Black", "click White", "click Empty");
        string[] shown = { "Renderer on RGBA(0, 0, 0, 1) [pupil]", "Renderer on RGBA(1, 1, 1, 1) [pupil]", "Renderer off" };
        for (int i = 0; i < 3; i++)
        {
            // The leading space keeps "Renderer on" from matching inside "ParticleRenderer on" or
            // "SkinnedMeshRenderer on".
            Assert.Contains(" " + shown[i], Line(frames[3 + i], "Puppet/pivot/yorick/leftPupil"));
            Assert.Contains(" " + shown[i], Line(frames[3 + i], "Puppet/pivot/yorick/rightPupil"));
        }
    }

    [Fact]
    public void EachAccessoryShowsAloneAndNoneHidesAll()
    {
        string[] frames = Play("Escape", "click Accessories", "click Horns", "click Iron crown", "click Piratical garb", "click None");
        // "none" equals no accessory name, so the last block expects all three to be inactive.
        string[] shown = { "horns", "crown", "pirate_gear", "none" };
        for (int i = 0; i < 4; i++)
        {
            foreach (string accessory in new string[] { "horns", "crown", "pirate_gear" })
            {
                string state = Line(frames[3 + i], "Puppet/pivot/yorick/Accessories/" + accessory).Split(' ')[1];
                Assert.Equal(accessory == shown[i] ? "active" : "inactive", state);
            }
        }
    }
}
