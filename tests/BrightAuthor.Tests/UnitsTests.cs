/*
 * Reads a player's status through LocalFenmeTecBackgroundWorker.GetDetailedStatusSync against a
 * PlayerStandIn.Player started on this machine, and round-trips passphrases through UnitSetupDlg.
 * Every test carries WpfFact, whose constructor marks the test skipped when PresentationCore
 * cannot be loaded, and each test method only calls a private helper that holds its body. Status
 * results are read from the LocalFenmeTec object passed in. The call fills that object's fields,
 * and when the player cannot be reached or refuses, it puts error text into UnitName.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace BrightAuthor.Tests
{
    /// <summary>
    /// Runs only where WPF loads: the player (LocalFenmeTec) and unit setup classes name WPF
    /// types, which Mono lacks.
    /// </summary>
    public sealed class WpfFactAttribute : FactAttribute
    {
        /// <summary>
        /// Runs whenever the attribute is instantiated. Any failure to load the assembly by its
        /// full name sets Skip, so the test is reported as skipped instead of failing.
        /// </summary>
        public WpfFactAttribute()
        {
            try
            {
                Assembly.Load("PresentationCore, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35");
            }
            catch (Exception)
            {
                Skip = "Needs WPF (PresentationCore), which this runtime lacks";
            }
        }
    }

    public class UnitsTests
    {
        [WpfFact]
        public void StatusIsReadFromThePlayersWebServer()
        {
            ReadStatusFromStandIn();
        }

        private static void ReadStatusFromStandIn()
        {
            // A GUID keeps the player's data folder unique per run; the folder is deleted
            // recursively after the player stops.
            string dataFolder = Path.Combine(Path.GetTempPath(), "UnitsTests-" + Guid.NewGuid().ToString("N"));
            PlayerStandIn.Player player = new PlayerStandIn.Player { DataFolder = dataFolder, SerialNumber = "D4E8SN0042", UnitName = "Lobby", Model = "XT1144", FirmwareVersion = "8.0.69" };
            player.Start();
            try
            {
                LocalFenmeTec lbs = new LocalFenmeTec { IPAddress = player.Address };
                // Fills the object synchronously: IsConnected, the unit name, the serial number as
                // Label, the model, the firmware, a snapshot id and the thumbnail bytes.
                LocalFenmeTecBackgroundWorker.GetDetailedStatusSync(lbs);

                Assert.True(lbs.IsConnected);
                Assert.Equal("Lobby", lbs.UnitName);
                Assert.Equal("D4E8SN0042", lbs.Label);
                Assert.Equal("XT1144", lbs.Model);
                Assert.Equal("8.0.69", lbs.FirmwareVersion);
                Assert.NotEqual(string.Empty, lbs.SnapshotId);
                Assert.NotNull(lbs.ThumbnailImageData);
            }
            finally
            {
                player.Stop();
                Directory.Delete(dataFolder, true);
            }
        }

        [WpfFact]
        public void StatusNeedsThePlayersCredentials()
        {
            ReadStatusWithCredentials();
        }

        private static void ReadStatusWithCredentials()
        {
            string dataFolder = Path.Combine(Path.GetTempPath(), "UnitsTests-" + Guid.NewGuid().ToString("N"));
            // This player admits only this user name and password.
            PlayerStandIn.Player player = new PlayerStandIn.Player { DataFolder = dataFolder, UnitName = "Lobby", UserName = "admin", Password = "s3cret" };
            player.Start();
            try
            {
                LocalFenmeTec refused = new LocalFenmeTec { IPAddress = player.Address, UserName = "admin", Password = "wrong" };
                LocalFenmeTecBackgroundWorker.GetDetailedStatusSync(refused);
                Assert.True(refused.AccessDenied);
                // On refusal the call writes an access-denied message naming the address into
                // UnitName rather than throwing.
                Assert.Equal("Access to " + player.Address + " denied", refused.UnitName);

                LocalFenmeTec admitted = new LocalFenmeTec { IPAddress = player.Address, UserName = "admin", Password = "s3cret" };
                LocalFenmeTecBackgroundWorker.GetDetailedStatusSync(admitted);
                Assert.False(admitted.AccessDenied);
                Assert.Equal("Lobby", admitted.UnitName);
            }
            finally
            {
                player.Stop();
                Directory.Delete(dataFolder, true);
            }
        }

        [WpfFact]
        public void PlayerThatDoesNotAnswerIsReported()
        {
            ReadStatusFromSilentPlayer();
        }

        private static void ReadStatusFromSilentPlayer()
        {
            // Nothing listens on this loopback address.
            LocalFenmeTec lbs = new LocalFenmeTec { IPAddress = "127.0.0.2" };
            // With nothing listening, the call still returns normally, leaving IsConnected false
            // and a connect-failure message in UnitName.
            LocalFenmeTecBackgroundWorker.GetDetailedStatusSync(lbs);

            Assert.False(lbs.IsConnected);
            Assert.Equal("Unable to connect to 127.0.0.2", lbs.UnitName);
        }

        [WpfFact]
        public void PassphraseStoredObfuscatedIsReadBack()
        {
            ReadBackObfuscatedPassphrase();
        }

        private static void ReadBackObfuscatedPassphrase()
        {
            // As unit setup stores the wireless passphrase, and the player passwords are kept.
            string stored = UnitSetupDlg.EncryptPassphrase("wifi pass \u00e9");
            // Encrypting the same text twice must give different strings, yet both must decode
            // back to it. The accented character checks that text outside ASCII survives the round
            // trip.
            string again = UnitSetupDlg.EncryptPassphrase("wifi pass \u00e9");
            Assert.StartsWith("A", stored);
            Assert.NotEqual(stored, again);
            Assert.Equal("wifi pass \u00e9", UnitSetupDlg.DecryptStringFromObfuscatedPassphrase(stored));
            Assert.Equal("wifi pass \u00e9", UnitSetupDlg.DecryptStringFromObfuscatedPassphrase(again));

            // Nothing stored, or a value not in this form, reads as no passphrase.
            Assert.Equal(string.Empty, UnitSetupDlg.EncryptPassphrase(string.Empty));
            Assert.Equal(string.Empty, UnitSetupDlg.DecryptStringFromObfuscatedPassphrase(string.Empty));
            // Replacing only the leading A with B makes the value unreadable, so the leading
            // character marks the stored form and anything else decodes to empty.
            Assert.Equal(string.Empty, UnitSetupDlg.DecryptStringFromObfuscatedPassphrase("B" + stored.Substring(1)));
        }
    }
}
