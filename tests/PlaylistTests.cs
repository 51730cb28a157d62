/*
 * Checks how Playlist reads a file: the tracks of every trackList block are joined in order with
 * one count per block, and a file with any unreadable track gives an empty playlist and an error
 * line.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace JustNewPlayer
{
    public class PlaylistTests
    {
        // Блоки плейлиста и их элементы по порядку
        [Fact]
        public void ReadsElementsAndBlockSizes()
        {
            string path = Path.GetTempFileName();
            // The default xmlns puts every element in that namespace; the constructor takes the
            // namespace from the root, so the names still match.
            File.WriteAllText(path, "<playlist xmlns=\"http://xspf.org/ns/0/\"><trackList>"
                + "<track><location>a.mp4</location></track><track><location>b.mp4</location></track></trackList>"
                + "<trackList><track><location>c.mp4</location></track></trackList></playlist>");

            Playlist playlist = new Playlist(path);

            Assert.Equal(path, playlist.url);
            Assert.Equal(new[] { "a.mp4", "b.mp4", "c.mp4" }, playlist.elements.Select(e => e.url));
            Assert.Equal(new[] { 2, 1 }, playlist.blockSize);
        }

        // Нечитаемый файл: ошибка в логе и пустой плейлист
        [Fact]
        public void UnreadableFileLeavesPlaylistEmpty()
        {
            string path = Path.GetTempFileName();
            // The second block has a track with no location, so reading its Value fails, and the
            // catch then clears even the a.mp4 already read from the first block.
            File.WriteAllText(path, "<playlist><trackList><track><location>a.mp4</location></track></trackList>"
                + "<trackList><track><title>no location</title></track></trackList></playlist>");

            Playlist playlist = new Playlist(path);

            Assert.Empty(playlist.elements);
            Assert.Empty(playlist.blockSize);
            Assert.Contains("Can't read playlist " + path, File.ReadAllText(LogControllerTests.DayLog("_errors.txt")));
        }
    }
}
