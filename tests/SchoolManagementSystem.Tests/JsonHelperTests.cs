/*
 * Round-trips an object through JsonHelper. Serialize must create any missing folders and write
 * compact camelCase property names, and Deserialize must map those names back onto the PascalCase
 * properties.
 */
using System.IO;
using NuGet.Modules;
using Xunit;

namespace SchoolManagementSystem.Tests
{
    public class JsonHelperTests
    {
        public class Sample
        {
            public string FirstName { get; set; }
            public int RollNumber { get; set; }
        }

        [Fact]
        public void SerializeWritesCamelCaseToANewFolderAndDeserializeReadsItBack()
        {
            // The random folder name plus "nested" ensures the folder does not exist yet, so
            // Serialize has to create it.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "nested");
            string path = Path.Combine(folder, "sample.json");

            JsonHelper.Serialize(path, new Sample { FirstName = "Sara", RollNumber = 15001 });

            Assert.Equal("{\"firstName\":\"Sara\",\"rollNumber\":15001}", File.ReadAllText(path));
            Sample read = JsonHelper.Deserialize<Sample>(path);
            Assert.Equal("Sara", read.FirstName);
            Assert.Equal(15001, read.RollNumber);
        }
    }
}
