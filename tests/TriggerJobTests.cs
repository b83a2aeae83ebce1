using Example;
using Xunit;

namespace Tests
{
    public class TriggerJobTests
    {
        [Fact]
        public void FileTrigger()
        {
            var host = Host.Play("<AMFILETRIGGER FOLDER=\"/data/in\" SUBFOLDERS=\"YES\" MODIFIED=\"YES\" INCLUDE=\"*.txt\" FILECOUNT=\"5\" />");

            Assert.Equal("File System Trigger", host.Trigger.Title);
            Assert.Equal("Watches the folder /data/in and its subfolders. Fires when a file is added. Fires when a file is modified."
                + " Fires when the folder holds more than 5 files. Includes files matching *.txt.", host.Description);
            Assert.Equal("<AMFILETRIGGER FOLDER=\"/data/in\" SUBFOLDERS=\"YES\" MODIFIED=\"YES\" FILECOUNT=\"5\" USERTYPE=\"nouser\" INCLUDE=\"*.txt\" />",
                host.Markup.ToString());
        }
    }
}
