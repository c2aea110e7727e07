/*
 * Checks SoundManager's BGM, SE and voice channels: playing, looping, stopping, volume levels from
 * saved options, eased pan and volume, and muting. NewManager steps one frame after adding the
 * component and only then reads SoundManager.Instance. Tests that need option values therefore
 * save them before calling it. Src reaches the private m_BGMCompList, m_SECompList and
 * m_VoiceCompList lists by reflection, so renaming those fields breaks these tests.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SoundManagerTests : EngineTest
{
    private static SoundManager NewManager()
    {
        new GameObject("SoundManager").AddComponent<SoundManager>();
        EngineHost.Step();
        return SoundManager.Instance;
    }

    private static AudioSource Src(string kind, int channel)
    {
        FieldInfo list = typeof(SoundManager).GetField("m_" + kind + "CompList", BindingFlags.NonPublic | BindingFlags.Instance);
        return ((List<AudioSource>)list.GetValue(SoundManager.Instance))[channel];
    }

    [Fact]
    public void BgmPlaysOnceLoopsBetweenItsPointsAndEnds()
    {
        SoundManager sm = NewManager();
        // The first AudioSource on the manager object is the one PlayBGM(0) drives, as the clip
        // name check shows.
        AudioSource bgm = sm.GetComponent<AudioSource>();
        sm.PlayBGM(0, "BGM01");
        sm.PlayBGM(1, "BGM01");
        sm.StopBGM(1);
        bgm.time = 2f;
        // Playing the clip already on channel 0 again does not restart it: the time set to 2
        // stays.
        sm.PlayBGM(0, "BGM01");
        Assert.Equal(2f, bgm.time);
        Assert.Equal("BGM01", bgm.clip.name);
        Assert.Equal("BGM01", sm.GetPlayingBGM());
        EngineHost.Run(48f);
        Assert.Equal(50f, bgm.time, 1);
        // From 50 s, another 49.2 s would reach 99.2, but the time ends near 3.19, so playback has
        // wrapped back into the loop instead of ending.
        EngineHost.Run(49.2f);
        Assert.InRange(bgm.time, 3.1442f, 3.2442f);
        sm.ReplayBGM();
        Assert.Equal(0f, bgm.time);
        EngineHost.Run(4.5f);
        Assert.True(sm.IsBGMPlaying(0));

        sm.StopBGM(0);
        Assert.Equal("", sm.GetPlayingBGM());
        Assert.False(sm.IsBGMPlaying(0));
        // With loop false, the BGM stops once its time is put past the end (100 s here) and a
        // frame runs.
        sm.PlayBGM(0, "BGM01", false);
        Assert.True(sm.IsBGMPlaying(0));
        bgm.time = 100f;
        EngineHost.Step();
        Assert.False(sm.IsBGMPlaying(0));
    }

    [Fact]
    public void SePlaysOnGivenOrHighestIdleChannel()
    {
        SoundManager sm = NewManager();
        sm.PlaySE(0, "SYS_CLICK");
        // With both flags false, a call does not replace a sound already playing on the channel;
        // the default call after it does.
        sm.PlaySE(0, "SYS_CANCEL", false, false);
        Assert.Equal("SYS_CLICK", Src("SE", 0).clip.name);
        sm.PlaySE(0, "SYS_CURSOR");
        Assert.Equal("SYS_CURSOR", Src("SE", 0).clip.name);
        sm.StopSE(0);
        Assert.False(sm.IsSEPlaying(0));

        // The auto channel picks channel 1 first, then 0. With both busy, the third sound replaces
        // channel 0, and a call with both flags false changes nothing.
        sm.PlaySEAutoChannel("SYS_CLICK");
        sm.PlaySEAutoChannel("SYS_CURSOR");
        sm.PlaySEAutoChannel("SYS_CANCEL");
        Assert.Equal("SYS_CLICK", Src("SE", 1).clip.name);
        Assert.Equal("SYS_CANCEL", Src("SE", 0).clip.name);
        Assert.True(sm.IsSEPlaying(0) && sm.IsSEPlaying(1));
        sm.PlaySEAutoChannel("SYS_CURSOR", false, false);
        Assert.Equal("SYS_CANCEL", Src("SE", 0).clip.name);
        Assert.Equal("SYS_CLICK", Src("SE", 1).clip.name);
    }

    [Fact]
    public void VoicePlaysFromItsFolderAndSoftensBgm()
    {
        // Option levels map to volume as (level + 1) / 10, so level 6 gives 0.7. The other tests
        // use 4 → 0.5, 2 → 0.3, 0 → 0.1, 3 → 0.4 and 8 → 0.9.
        Save(userDataUtil.OPTION_SAVEDATA_KEY, new userDataUtil.OptionData { VoiceVolumeLV = 6 });
        SoundManager sm = NewManager();
        sm.SetVolumeVoice(0, 0f, 0f);
        // Playing returns channel 0 and sets the option volume 0.7, even after SetVolumeVoice set
        // 0.
        Assert.Equal(0, sm.PlayVoice("SYS_VOICE_01", true));
        Assert.Equal(0.7f, Src("Voice", 0).volume, 3);
        EngineHost.Step();
        Assert.Equal(0.7f, Src("Voice", 0).volume, 3);
        Assert.True(sm.IsThisVoicePlaying("SYS_VOICE_01"));
        Assert.False(sm.IsThisVoicePlaying("SYS_VOICE_02"));
        // While a voice plays the BGM channel is at 0.5, and it goes back to 1 once no voice
        // plays.
        Assert.Equal(0.5f, Src("BGM", 0).volume, 3);
        // Without the true argument, the channel has no clip and is not playing after a frame.
        sm.PlayVoice("SYS_VOICE_01");
        EngineHost.Step();
        Assert.Null(Src("Voice", 0).clip);
        Assert.False(sm.IsVoicePlaying(0));
        Assert.Equal(1f, Src("BGM", 0).volume, 3);
        sm.PlayVoice("SYS_VOICE_01", true);
        sm.StopVoice(0);
        Assert.False(sm.IsVoicePlaying(0));

        // The softening flag is taken from saved options when the voice starts, with no
        // UpdateSettingVolume call, so BGM stays at 1.
        Save(userDataUtil.OPTION_SAVEDATA_KEY, new userDataUtil.OptionData { isBGMSoftWhenVoicePlaying = false });
        sm.PlayVoice("SYS_VOICE_01", true);
        EngineHost.Step();
        Assert.True(sm.IsVoicePlaying(0));
        Assert.Equal(1f, Src("BGM", 0).volume, 3);
    }

    [Fact]
    public void VolumesFollowOptionsClampsAndMutes()
    {
        Save(userDataUtil.OPTION_SAVEDATA_KEY, new userDataUtil.OptionData { BGMVolumeLV = 4, SEVolumeLV = 6, VoiceVolumeLV = 2 });
        SoundManager sm = NewManager();
        Assert.Equal(0.5f, Src("BGM", 0).volume, 3);
        Assert.Equal(0.7f, Src("SE", 1).volume, 3);
        Assert.Equal(0.3f, Src("Voice", 0).volume, 3);
        // After a pause and a resume, BGM is at 0 one second later and back at 0.5 after two.
        EngineHost.SetPaused(true);
        EngineHost.SetPaused(false);
        EngineHost.Run(1f);
        Assert.Equal(0f, Src("BGM", 0).volume);
        EngineHost.Run(1f);
        Assert.Equal(0.5f, Src("BGM", 0).volume, 3);
        Save(userDataUtil.OPTION_SAVEDATA_KEY, new userDataUtil.OptionData { BGMVolumeLV = 0, SEVolumeLV = 3, VoiceVolumeLV = 8 });
        // UpdateSettingVolume rereads the saved options, and one frame later the channels carry
        // the new levels.
        sm.UpdateSettingVolume();
        EngineHost.Step();
        Assert.Equal(0.1f, Src("BGM", 0).volume, 3);
        Assert.Equal(0.4f, Src("SE", 0).volume, 3);
        Assert.Equal(0.9f, Src("Voice", 0).volume, 3);

        // Master volumes keep 0.2 as set, turn 0.1 into 0, and cap 1.5 at 1.
        foreach ((float set, float want) in new[] { (0.1f, 0f), (0.2f, 0.2f), (1.5f, 1f) })
        {
            sm.SetBGMVolume(set);
            sm.SetSEVolume(set);
            sm.SetVoiceVolume(set);
            Assert.Equal(new[] { want, want, want }, new[] { sm.GetBGMVolume(), sm.GetSEVolume(), sm.GetVoiceVolume() });
        }
        sm.PlayBGM(0, "BGM01", false);
        sm.PlaySE(0, "SYS_CLICK");
        // Turning the config flags off silences BGM and SE, but both keep playing.
        sm.SetBGMConfigFlag(false);
        sm.SetSEConfigFlag(false);
        EngineHost.Step();
        Assert.Equal(0f, Src("BGM", 0).volume + Src("SE", 0).volume);
        Assert.True(sm.IsBGMPlaying(0) && sm.IsSEPlaying(0));
    }

    [Fact]
    public void PanAndVolumeEaseOnEachChannelAndEndAtPanOver15()
    {
        Save(userDataUtil.OPTION_SAVEDATA_KEY, new userDataUtil.OptionData { SEVolumeLV = 4 });
        SoundManager sm = NewManager();
        // Pan values are divided by 15, so -7.5, 3 and 12 end at -0.5, 0.2 and 0.8. Volume values
        // are percent of the channel's current volume, eased over 0.5 s: SE channel 1 goes from
        // 0.5 toward 0.25, and BGM goes from 1 toward 0.5.
        sm.SetPanBGM(0, -7.5f, 0.5f);
        sm.SetPanSE(0, 3f, 0.5f);
        sm.SetVolumeSE(1, 50f, 0.5f);
        sm.SetVolumeBGM(0, 50f, 0.5f);
        sm.SetVolumeVoice(0, 50f, 0.5f);
        sm.SetPanVoice(0, 12f, 0.5f);
        EngineHost.Run(0.25f);
        Assert.True(sm.IsBGMPanVolCor(0) && sm.IsSEPanVolCor(0) && sm.IsSEPanVolCor(1) && sm.IsVoicePanVolCor(0));
        // BGM channel 1 was never given an ease, so it reports none.
        Assert.False(sm.IsBGMPanVolCor(1));
        Assert.InRange(Src("SE", 1).volume, 0.3f, 0.45f);
        Assert.InRange(Src("BGM", 0).volume, 0.6f, 0.9f);
        Assert.InRange(Src("Voice", 0).volume, 0.6f, 0.9f);
        Assert.InRange(Src("BGM", 0).panStereo, -0.4f, -0.1f);
        EngineHost.Run(0.3f);
        Assert.False(sm.IsBGMPanVolCor(0) || sm.IsSEPanVolCor(0) || sm.IsSEPanVolCor(1) || sm.IsVoicePanVolCor(0));
        Assert.Equal(-0.5f, Src("BGM", 0).panStereo, 3);
        Assert.Equal(0.2f, Src("SE", 0).panStereo, 3);
        Assert.Equal(0.8f, Src("Voice", 0).panStereo, 3);
        sm.SetSEVolume(1f);
        // After the SE master goes to 1, channel 1 keeps its 50 percent and reads 0.5; playing a
        // new SE on it puts it back to full volume.
        Assert.Equal(0.5f, Src("SE", 1).volume, 3);
        sm.PlaySE(1, "SYS_CLICK");
        EngineHost.Step();
        Assert.Equal(1f, Src("SE", 1).volume, 3);
        sm.SetPanBGM(0, 5f, 0f);
        // An ease time of 0 applies at once and leaves no running ease.
        Assert.False(sm.IsBGMPanVolCor(0));
    }
}
