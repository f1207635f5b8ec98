/*
 * Checks FileEditing's edge rules: blank JSON parses to an empty object or array, truncated JSON
 * throws, an absent key reads as an empty string, and files are read and written in a random temp
 * folder.
 */
using System;
using System.IO;
using Xunit;

namespace SuperHot_MultiProfileManager.Tests
{
    public class FileEditingTests
    {
        [Fact]
        public void PublicCalls_KeepTheirRulesForBlankMissingAndMalformedInput()
        {
            Assert.Empty(FileEditing.JSONParseJObject("  "));
            Assert.Empty(FileEditing.JSONParseJArray(""));
            // Assert.Throws matches the exact type, so malformed JSON must raise a base Exception
            // and not a subclass.
            Assert.Throws<Exception>(() => FileEditing.JSONParseJObject("{\"a\":"));
            Assert.Throws<Exception>(() => FileEditing.JSONParseJArray("[1,"));
            Assert.Equal("", FileEditing.GetJSONSetting(FileEditing.JSONParseJObject("{\"a\":\"b\"}"), "c"));

            var sDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var sFile = Path.Combine(sDir, "Profiles.json");
            // Before the folder exists, reading gives an empty string rather than throwing, and
            // the folder counts as unwritable.
            Assert.Equal("", FileEditing.OpenFile(sFile));
            Assert.False(FileEditing.IsDirectoryWritable(sDir));
            Directory.CreateDirectory(sDir);
            Assert.True(FileEditing.SaveTextFile(sFile, "{\"x\": 1}"));
            Assert.Equal("{\"x\": 1}", FileEditing.OpenFile(sFile));
            Directory.Delete(sDir, true);
        }
    }
}
