using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

// Класс плейлиста

namespace JustNewPlayer
{
    /// <summary>
    /// A playlist file is XSPF-style XML; each trackList is one block, and the blocks follow each
    /// other in elements.
    /// </summary>
    class Playlist
    {
        public string url;
        public List<Element> elements;
        public List<int> blockSize;

        // Загрузка плейлиста из файла
        public Playlist(string url)
        {
            this.url = url;
            elements = new List<Element>();
            blockSize = new List<int>();
            try
            {
                XDocument doc = XDocument.Load(url);
                // Namespace of the root element, so a default xmlns works.
                XNamespace space = doc.Root.Name.Namespace;
                foreach (XElement trackList in doc.Descendants(space + "trackList"))
                {
                    List<Element> block = trackList.Elements(space + "track").Select(track => new Element(track.Element(space + "location").Value)).ToList();
                    elements.AddRange(block);
                    blockSize.Add(block.Count);
                }
            }
            catch (Exception e)
            {
                // Unreadable file: the playlist stays empty and the schedule drops it.
                LogController.LogErrors("Can't read playlist " + url + ": " + e.Message);
                elements.Clear();
                blockSize.Clear();
            }
        }
    }

    // Элемент плейлиста
    class Element
    {
        public string url;

        public Element(string url)
        {
            this.url = url;
        }
    }
}
