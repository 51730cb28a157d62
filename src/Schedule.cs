/*
 * Loads a daily playlist schedule from an XML file and tells which playlist is due at a given
 * minute of the day. playlists, hours and minutes are parallel lists: index i of each describes
 * one entry, and every removal or reordering keeps them aligned. After loading, empty playlists
 * are dropped and entries are sorted by start time. GetCurrenPlaylist records its choice in
 * currentPlayList and currentPlayListIndex, which GetCurrentTime compares against. CheckMD5
 * compares the file's current MD5 with the one taken at load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Security.Cryptography;
using System.IO;

// Класс расписания

namespace JustNewPlayer
{
    class Schedule
    {
        public List<Playlist> playlists;
        public List<int> hours;
        public List<int> minutes;
        public string url;
        public string currentPlayList;
        public int currentPlayListIndex;
        public string md5;

        // Начало
        public Schedule(Playlist[] pls, int[] _hours, int[] _minutes, string url)
        {
            playlists = new List<Playlist>();
            hours = new List<int>();
            minutes = new List<int>();

            this.playlists.AddRange(pls);
            this.hours.AddRange(_hours);
            this.minutes.AddRange(_minutes);
            this.url = url;
        }

        // Основной конструктор
        public Schedule(string url)
        {
            using (var md5 = MD5.Create())
            {
                using (var stream = File.OpenRead(url))
                {
                    var hash = md5.ComputeHash(stream);
                    this.md5 = BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
                }
            }
            playlists = new List<Playlist>();
            hours = new List<int>();
            minutes = new List<int>();

            // Rebuilds a plain path from the Uri form of the string: the absolute path, query and
            // fragment are each unescaped and joined, so %20 turns back into a space.
            this.url = Uri.UnescapeDataString(new Uri(url).AbsolutePath) + Uri.UnescapeDataString(new Uri(url).Query) + Uri.UnescapeDataString(new Uri(url).Fragment);

            XDocument doc = XDocument.Load(this.url);
            // The element namespace comes from the root node, so files with or without a default
            // namespace both match; the first node must be an element.
            XNamespace space = ((XElement)doc.FirstNode).Name.Namespace;

            // Each playlist element needs location, hours and minutes children; the three queries
            // walk the same elements in document order, which keeps the lists index-aligned.
            playlists.AddRange(doc.Descendants(space + "playlist").Select(file => new Playlist(file.Element(space + "location").Value)).ToList());
            // Плеер читает только до первого десятичного знака
            hours.AddRange(doc.Descendants(space + "playlist").Select(file => (int)Convert.ToDouble(file.Element(space + "hours").Value)).ToArray());
            minutes.AddRange(doc.Descendants(space + "playlist").Select(file => (int)Convert.ToDouble(file.Element(space + "minutes").Value)).ToArray());

            RemoveEmptyPlaylists();
        }

        // Убирание пустых плейлистов
        public void RemoveEmptyPlaylists()
        {
            // Walking backwards lets RemoveAt run without shifting indexes still to be visited;
            // each removal is logged as an error.
            for (int i = playlists.Count - 1; i >= 0; i--)
            {
                if (playlists[i].elements.Count == 0)
                {
                    LogController.LogErrors("Empty playlist " + playlists[i].url + " was removed");
                    playlists.RemoveAt(i);
                    hours.RemoveAt(i);
                    minutes.RemoveAt(i);
                }
            }
            List<int> newhours = new List<int>(), newminutes = new List<int>();
            List<Playlist> newplaylists = new List<Playlist>();
            // Insertion sort by minutes since midnight into new lists. An entry goes before the
            // first one with a later time, otherwise to the end, so equal times keep file order;
            // e.g. 12:00, 08:30, 12:00 ends as 08:30, 12:00, 12:00.
            for (int i = 0; i < playlists.Count; i++)
            {
                int now = hours[i] * 60 + minutes[i];
                if (i == 0)
                {
                    newhours.Add(hours[i]);
                    newminutes.Add(minutes[i]);
                    newplaylists.Add(playlists[i]);
                }
                else
                {
                    for (int j = 0; j < newplaylists.Count; j++)
                    {
                        int other = newhours[j] * 60 + newminutes[j];
                        if (now < other)
                        {
                            newhours.Insert(j, hours[i]);
                            newminutes.Insert(j, minutes[i]);
                            newplaylists.Insert(j, playlists[i]);
                            break;
                        }
                        else
                        {
                            // newplaylists holds exactly i entries here, so j + 1 == i marks the
                            // last comparison and the entry is appended.
                            if (j + 1 == i)
                            {
                                newhours.Add(hours[i]);
                                newminutes.Add(minutes[i]);
                                newplaylists.Add(playlists[i]);
                            }
                        }
                    }
                }
            }
            hours = newhours;
            minutes = newminutes;
            playlists = newplaylists;
        }

        // Проверка плейлиста по времени, currentTime - время с начала суток в минутах
        public Playlist GetCurrenPlaylist(int currentTime)
        {
            // Picks the entry with the latest start at or before currentTime; if none has started,
            // it wraps to the latest entry of the day. E.g. with starts 480, 750 and 1200,
            // currentTime 300 gives the 1200 entry and 600 gives 480; the first index wins among
            // equal times, and at least one playlist is required.
            int bestId = -1, maxId = 0;
            int bestTime = -1, maxTime = 0;
            for (int i = 0; i < playlists.Count; i++)
            {
                int howLong = hours[i] * 60 + minutes[i];
                if (howLong > maxTime)
                {
                    maxTime = howLong;
                    maxId = i;
                }
                if (howLong <= currentTime && howLong > bestTime)
                {
                    bestTime = howLong;
                    bestId = i;
                }
            }
            if (bestId == -1)
            {
                currentPlayList = playlists[maxId].url;
                currentPlayListIndex = maxId;
                return playlists[maxId];
            }
            else
            {
                currentPlayList = playlists[bestId].url;
                currentPlayListIndex = bestId;
                return playlists[bestId];
            }
        }

        // Проверка времени и флаг изменения плейлиста
        public bool GetCurrentTime(int currentTime)
        {
            int bestId = -1, maxId = 0;
            int bestTime = -1, maxTime = 0;
            for (int i = 0; i < playlists.Count; i++)
            {
                int howLong = hours[i] * 60 + minutes[i];
                if (howLong > maxTime)
                {
                    maxTime = howLong;
                    maxId = i;
                }
                if (howLong <= currentTime && howLong > bestTime)
                {
                    bestTime = howLong;
                    bestId = i;
                }
            }
            int index;
            if (bestId == -1)
            {
                index = maxId;
            }
            else
            {
                index = bestId;
            }
            // Makes the same choice as GetCurrenPlaylist but only compares its url with the
            // recorded one and changes no state, so the caller must call GetCurrenPlaylist to
            // switch; two entries with the same url count as no change.
            if (playlists[index].url == currentPlayList)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        // Проверка MD5 файла schedule, если MD5 разный, то плеер перезагрузит расписание
        public bool CheckMD5()
        {
            bool check = false;
            using (var md5 = MD5.Create())
            {
                // Re-hashes the file at the decoded path and returns true when that hash differs
                // from the one taken at load.
                using (var stream = File.OpenRead(url))
                {
                    var hash = md5.ComputeHash(stream);
                    if (this.md5 != BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant())
                    {
                        check = true;
                    }
                }
            }
            return check;
        }
    }
}
