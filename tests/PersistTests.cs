/*
 * Exercises the static Persist facade and BinaryDataHandler through set, read, delete, null and
 * clear cycles, then checks that the JSON and binary serializers round-trip. Each binary-store
 * test uses its own random temp path, and a second handler on that path shows what reached the
 * file. The Persist test works on shared static state and clears it before its final check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Mosaic.Persist.Runtime.Handlers;
using Mosaic.Persist.Runtime.Serialization;
using Xunit;

namespace Mosaic.Persist.Runtime.Tests
{
    public class Player
    {
        public string Name;
        public int Level;
    }

    public class PersistTests
    {
        /// <summary>
        /// Random temp file name with no extension; the binary handler's file is this path plus
        /// .dat, as the damaged-file test shows.
        /// </summary>
        private static string NewPath() => Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        [Fact]
        public void PersistKeepsAndRemovesValues()
        {
            Persist.SetValue("level", 7);
            Persist.SetValue("player", new Player { Name = "Ada", Level = 3 });
            Assert.Equal(7, Persist.GetValue("level", 0));
            Assert.Equal("Ada", Persist.GetValue<Player>("player").Name);
            Assert.Equal(-1, Persist.GetValue("missing", -1));

            Persist.Delete("level");
            // Setting null removes the entry, so the next typed read yields null rather than the
            // earlier player.
            Persist.SetValue<Player>("player", null);
            Assert.Equal(-1, Persist.GetValue("level", -1));
            Assert.Null(Persist.GetValue<Player>("player"));

            Persist.SetValue("level", 7);
            Persist.Clear();
            Assert.Equal(-1, Persist.GetValue("level", -1));
        }

        [Fact]
        public void BinaryStoreWritesEveryChangeToItsFile()
        {
            var path = NewPath();
            var store = new BinaryDataHandler(path);
            store.SetValue("score", 42);
            store.SetValue("player", new Player { Name = "Ada", Level = 3 });
            store.SetValue("team", new List<Player> { new Player { Name = "Bo" } });
            store.SetValue("deleted", 4);
            store.Delete("deleted");
            store.SetValue("nulled", 3);
            store.SetValue<string>("nulled", null);

            // A new handler on the same path sees every earlier change without any Save call, so
            // each set and delete has already been written to the file.
            var reread = new BinaryDataHandler(path);
            Assert.Equal(42, reread.GetValue("score", 0));
            Assert.Equal(3, reread.GetValue<Player>("player").Level);
            Assert.Equal("Bo", reread.GetValue<List<Player>>("team")[0].Name);
            Assert.Equal(-1, reread.GetValue("nulled", -1));
            Assert.Equal(-1, reread.GetValue("deleted", -1));
            Assert.Equal("none", reread.GetValue("missing", "none"));
            // score holds 42 as an int; reading it as a string gives the default "other" instead
            // of throwing, and the next check does the same for a player read as an int.
            Assert.Equal("other", reread.GetValue("score", "other"));
            Assert.Equal(-1, reread.GetValue("player", -1));

            reread.Clear();
            Assert.Equal(0, new BinaryDataHandler(path).GetValue("score", 0));
        }

        [Fact]
        public void BinaryStoreGoesOnAfterDamagedFileOrFailedWrite()
        {
            var path = NewPath();
            // Text that is not a valid store is ignored at load, and the file is then replaced.
            File.WriteAllText(path + ".dat", "not a binary store");
            Assert.Equal(0, new BinaryDataHandler(path).GetValue("score", 0));
            Assert.NotEqual("not a binary store", File.ReadAllText(path + ".dat"));

            // The folder doesn't exist, so writing fails, yet the value stays readable from
            // memory.
            var unwritable = new BinaryDataHandler(Path.Combine(NewPath(), "missing-folder", "store"));
            unwritable.SetValue("score", 5);
            Assert.Equal(5, unwritable.GetValue("score", 0));
        }

        [Fact]
        public void JsonSerializerRoundTrips()
        {
            var serializer = new JsonSerializer();
            var json = serializer.Serialize(new Player { Name = "Ada", Level = 3 });
            Assert.Contains("\"Ada\"", json);
            Assert.Equal(3, serializer.Deserialize<Player>(json).Level);
        }

        [Fact]
        public void BinarySerializerRoundTripsThroughBase64()
        {
            var serializer = new BinarySerializer();
            var text = serializer.Serialize(new List<int> { 1, 2, 3 });
            // The serialized text is base64, so decoding it succeeds and gives bytes.
            Assert.NotEmpty(Convert.FromBase64String(text));
            Assert.Equal(new List<int> { 1, 2, 3 }, serializer.Deserialize<List<int>>(text));
        }
    }
}
