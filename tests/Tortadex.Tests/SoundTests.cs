/*
 * Drives the shared SoundEngine singleton against the window of a hidden form, capturing console
 * output to check the engine's messages. Music plays on numbered overlays, and the tests inspect
 * each overlay's private DirectX Audio player. Sound effects go through the engine's cache of
 * DirectSound buffers. The constructor and Dispose both clear music, and Dispose restores the
 * console writer and a music volume of 100, because the engine and Console are process-wide.
 * Silent WAV files are generated so that sounds have an exact length.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.DirectX.AudioVideoPlayback;
using Microsoft.DirectX.DirectSound;
using Tortadex.Resources;
using Tortadex.SoundEngine;
using Xunit;

namespace TortadexTests
{
	public class SoundTests : IDisposable
	{
		readonly Form mWindow = new Form();
		readonly StringWriter mOutput = new StringWriter();
		/// <summary>
		/// The console writer is saved before redirection so that Dispose can put it back.
		/// </summary>
		readonly TextWriter mConsole = Console.Out;

		public SoundTests()
		{
			SoundEngine.Instance.Initialize(mWindow);
			// Other test classes leave their music on the shared engine.
			SoundEngine.Instance.ClearMusic();
			// Redirected after Initialize and ClearMusic, so mOutput holds only what the test's
			// own calls print.
			Console.SetOut(mOutput);
		}

		public void Dispose()
		{
			Console.SetOut(mConsole);
			SoundEngine.Instance.ClearMusic();
			// The music volume is set back to 100 because a test changes it to 60 on the shared
			// engine.
			SoundEngine.Instance.SetMusicVolume(100);
			mWindow.Dispose();
		}

		/// <summary>
		/// A silent mono 8-bit WAV file of the given length.
		/// </summary>
		static string Wav(double seconds)
		{
			string file = Support.TempFile(".wav");
			// At 8000 samples a second with one byte per sample, the sample count is also the data
			// size in bytes. The cast truncates, so 0.5 s gives 4000 and 0.5009 s gives 4007.
			int samples = (int)(8000 * seconds);
			using (BinaryWriter w = new BinaryWriter(File.Create(file)))
			{
				// The RIFF size is 36 plus the data size. The fmt chunk is 16 bytes: PCM, one
				// channel, 8000 Hz, 8000 bytes a second, a block of 1 byte, and 8 bits per sample.
				w.Write("RIFF".ToCharArray()); w.Write(36 + samples); w.Write("WAVEfmt ".ToCharArray());
				w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
				w.Write("data".ToCharArray()); w.Write(samples); w.Write(new byte[samples]);
			}
			return file;
		}

		static Audio Player(int overlay)
		{
			MusicStream[] overlays = Support.Field<MusicStream[]>(SoundEngine.Instance, "overlay");
			// The player is null when its file failed to load.
			return Support.Field<Audio>(overlays[overlay], "mp3Player");
		}

		[Fact]
		public void MusicPlaysPausesResumesAndStopsOnItsOverlay()
		{
			SoundEngine engine = SoundEngine.Instance;
			string piece = Support.DataPath("../music/menu/Creep Walking.mp3");
			engine.PlayMusic(piece, 1);
			Assert.Equal(piece, engine.getStreamFilename(1));
			Assert.Equal("No file loaded.", engine.getStreamFilename(0));
			// The piece is expected to last 2.0 seconds, compared to one decimal place.
			Assert.Equal(2.0, Player(1).Duration, 1);
			System.Threading.Thread.Sleep(100);
			// PauseMusic toggles: the first call pauses and freezes the position, and the second
			// call resumes.
			engine.PauseMusic(1);
			Assert.True(Player(1).Paused);
			double position = Player(1).CurrentPosition;
			Assert.True(position > 0);
			System.Threading.Thread.Sleep(50);
			Assert.Equal(position, Player(1).CurrentPosition);
			engine.PauseMusic(1);
			Assert.False(Player(1).Paused);
			engine.StopMusic(1);
			// Stopping rewinds the player to 0.
			Assert.Equal(0, Player(1).CurrentPosition);

			// Only the overlay's file name is checked here. Removing overlay 1 resets its name to
			// the "No file loaded." text.
			engine.SetNextFileOnStream(piece, 3);
			Assert.Equal(piece, engine.getStreamFilename(3));
			engine.RemoveStream(1);
			Assert.Equal("No file loaded.", engine.getStreamFilename(1));

			// A file that cannot be loaded prints a message and leaves the overlay without a
			// player.
			engine.PlayMusic("no such file.mp3", 2);
			Assert.Contains("MP3 player could not load file: no such file.mp3", mOutput.ToString());
			Assert.Null(Player(2));
		}

		[Fact]
		public void MusicStartsAgainWhenItsDurationHasPassed()
		{
			// The loop thread wakes after the piece's length in whole milliseconds, which may still be
			// just before its end: the loop's pass must start the piece again although it is playing.
			SoundEngine.Instance.PlayMusic(Wav(0.5009), 0);
			System.Threading.Thread.Sleep(300);
			MusicStream[] overlays = Support.Field<MusicStream[]>(SoundEngine.Instance, "overlay");
			// The overlay's own PlayMusic is called while the piece is still playing, and its
			// position is expected back within 0.1 s of the start.
			overlays[0].PlayMusic();
			Assert.InRange(Player(0).CurrentPosition, 0, 0.1);
			// A background thread, so a program that never stops its music still ends.
			Assert.True(Support.Field<System.Threading.Thread>(overlays[0], "musicLoopThread").IsBackground);
			SoundEngine.Instance.StopMusic();
		}

		[Fact]
		public void SoundsPlayOnceUntilDoneAndTheCacheHoldsOnlyItsCapacity()
		{
			// An engine of its own, so that the shared engine's cache stays free.
			SoundEngine engine = (SoundEngine)Activator.CreateInstance(typeof(SoundEngine), true);
			engine.Initialize(mWindow);
			string sound = Wav(0.5);
			Assert.True(engine.PlaySound(sound));
			Assert.Equal("played", mOutput.ToString().Trim());
			// Playing the same file again returns true and prints nothing more.
			Assert.True(engine.PlaySound(sound));
			Assert.Equal("played", mOutput.ToString().Trim());

			engine.SetSoundVolume(40);
			// 101 is out of range and ignored, so the volume stays at 40. The cached buffer for
			// the file is expected to have a volume of −3000.
			engine.SetSoundVolume(101);
			Assert.Equal(40, engine.GetSoundVolume());
			SecondaryBuffer buffer = (SecondaryBuffer)Support.Field<Tortadex.Utilities.Data.Cache>(engine, "mSoundCache")[sound];
			Assert.Equal(-3000, buffer.Volume);
			engine.SetSoundVolume(100);

			// The first sound already holds one buffer, so these gs_n_soundEffects − 1 new files
			// fill the rest. The next new file is refused, while the cached sound still plays.
			for (int i = 1; i < SoundSettings.Instance.gs_n_soundEffects; i++)
				Assert.True(engine.PlaySound(Wav(0.01)));
			Assert.False(engine.PlaySound(Wav(0.01)));
			Assert.Contains("Could not play sound. All sound buffers in use.", mOutput.ToString());
			Assert.True(engine.PlaySound(sound));
			Assert.Throws<FileNotFoundException>(() => new SecondaryBuffer("missing.wav", new Microsoft.DirectX.DirectSound.Device()));
		}

		[Fact]
		public void MusicVolumeOutsideZeroToHundredIsIgnored()
		{
			SoundEngine engine = SoundEngine.Instance;
			engine.PlayMusic(Wav(1), 0);
			engine.SetMusicVolume(60);
			engine.SetMusicVolume(-5);
			Assert.Equal(60, engine.GetMusicVolume());
			Assert.Equal(-2000, Player(0).Volume);
		}

		[Fact]
		public void ARandomSoundNeedsAFolderWithWavFiles()
		{
			SoundEngine engine = SoundEngine.Instance;
			// CreateDirectory does nothing if the folder already exists. A missing folder and a
			// folder without WAV files both give false.
			Directory.CreateDirectory(ResourceManager.Instance.SoundPath + "empty");
			Assert.False(engine.PlayRandomSoundFrom("no/such/folder"));
			Assert.False(engine.PlayRandomSoundFrom("empty"));
			Assert.True(engine.PlayRandomSoundFrom("merc/whip"));
		}
	}
}
