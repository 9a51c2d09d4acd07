/*
 * Carries a third built-in song table, thirty rows of ten string columns, inside a Unity component
 * rather than a plain data class. The table is a private instance field filled by its initializer
 * when Unity creates the component. Its rows use the same ten-column order as the playtest table.
 * They list a different subset and order of songs than either of the other tables, so row numbers
 * do not line up across them.
 */
using UnityEngine;

/// <summary>
/// Deriving from MonoBehaviour means instances come from adding the component to a GameObject, not
/// from new. Each attached component builds its own copy of the table, so two components hold two
/// separate arrays.
/// </summary>
public class SongDataSortable : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    
    /// <summary>
    /// Private and without [SerializeField], so Unity neither shows it in the Inspector nor saves
    /// it with a scene, and its contents always come from this initializer. Thirty rows, [0]
    /// through [29], each with exactly ten entries, so index 10 throws. Numbers are text here too:
    /// column 7 runs from "1" to "10", column 8 from "67" to "167" and column 9 from "50" to "190".
    /// Songs sit at other positions than in SongData: Happy Birthday is [4] here but [6] there, and
    /// the final remix is [29] against [49].
    /// </summary>
    string[][] data_tracktitles = new string[][]{
        new string[]{"Warm-Up", "Warm-Up", "warmup", "n/a", "n/a", "Warm-Up", "Warm up your trombone with this simple warm-up. Perfect for first-timers!", "1", "72", "100"},

        new string[]{"Take Me Out To The Ball Game", "Ball Game", "ballgame", "1908", "Norworth & Von Tilzer", "Singalong", "This has become the theme song of North American baseball, although neither of the song's authors had attended a game at the time of its writing.", "3", "86", "60"},
        new string[]{"Old Gray Mare", "Old Gray Mare", "mare", "1887", "Thomas F. McNulty ", "Folk", "Written by the seven-time Mayor of Baltimore, Maryland, some believe this song is about the horse ''Lady Suffolk.''", "5", "77", "162"},
        new string[]{"Eine Kleine Nachtmuzik (Trap Mix)", "Eine Kleine", "eine", "1787", "Wolfgang Amadeus Mozart", "Serenade", "This serenade was written for strings, but we've added trombone and ''trap drums.'' Mozart would have approved.", "5", "115", "140"},
        new string[]{"Happy Birthday to You (Ska Mix)", "Happy Birthday", "birthday", "1893", "Patty & Mildred Hill", "Traditional", "The most recognized song in the English language. We've all sung this one before... but now you can play it on the trombone!", "5", "84", "185"},
        new string[]{"Trombone Skyze", "Trombone Skyze", "blowfly", "2021", "Tootbox Studio", "House", "This electronic track is an attempt to capture what it feels like to play the trombone.", "4", "144", "130"},
        new string[]{"Dance of the Sugar Plum Fairy", "Sugar Plum Fairy", "sugarplum", "1892", "Pyotr Ilyich Tchaikovsky", "Ballet", "This piece, from the second act of The Nutcracker ballet, is instantly recognizable and has earned enormous popularity.", "5", "98", "120"},
        new string[]{"Baboons!", "Baboons!", "baboons", "2021", "Tootbox Studio", "Baboonstep", "Baboons! Baboons! Baboons! Baboons! Baboons! Baboons! Baboons! Baboons! Baboons! Baboons! Baboons! Baboons! Baboons! Baboons! Baboons! Baboons! Baboons!", "6", "96", "130"},
        new string[]{"Also Sprach Zarathustra", "Zarathustra", "alsosprach", "1896", "Richard Strauss", "Tone Poem", "The first part of this piece, titled ''Sunrise,'' became famous after being used in the film 2001: A Space Odyssey.", "1", "86", "50"},
        new string[]{"Long-Tail Limbo", "Long-Tail Limbo", "tundra", "2020", "Max Tundra", "Electronic", "An original electronic piece written by the legendary maximalist MAX TUNDRA.", "5", "89", "155"},
        new string[]{"The Entertainer", "Entertainer", "entertainer", "1902", "Scott Joplin", "Piano Rag", "This piece, performed solo or sold as rolls for automated player pianos, sounds much better with the addition of a trombone.", "7", "77", "140"},
        new string[]{"Skip To My Lou", "Skip To My Lou", "skiptomylou", "1840s", "Unknown", "Squaredance", "Possibly derived from a Creole folk song, this dance was popular during Abraham Lincoln's youth in southern Indiana.", "5", "73", "140"},
        new string[]{"The Star-Spangled Banner", "Star-Spangled", "anthem", "1773", "Smith & Key", "Anthem", "Later given new lyrics and adopted as the National Anthem of the United States, this song was originally written in 1780 for the London's Anacreontic Society.", "5", "72", "90"},
        new string[]{"Martian Killbots!!!", "Martian Killbots", "killbots", "2008", "Tootbox Studio", "Rock", "Martians attack in this remaster of a track from an old Tootbox Studio album, titled ''Choose Your Own Adventure!''", "3", "120", "112"},
        new string[]{"Entry of the Gladiators", "Gladiators", "gladiators", "1897", "Julius Fucik", "March", "Named because of Fucik's personal interest in the Roman Empire, this has become one of the most widely-known pieces of circus music.", "8", "83", "115"},
        new string[]{"Hava Nagila", "Hava Nagila", "havanagila", "1800", "Abraham Zevi Idelsohn", "Folk", "One of the first modern folk songs in the Hebrew language, this has become a staple at Jewish weddings and bar/bat mitzvah celebrations.", "5", "123", "150"},
        new string[]{"William Tell Overture", "William Tell", "williamtell", "1829", "Gioachino Rossini", "Overture", "Originally the overture for an opera, this piece has been widely used, and widely parodied, over time.", "8", "112", "145"},
        new string[]{"The Blue Danube Waltz", "Blue Danube", "bluedanube", "1866", "Johann Strauss II", "Waltz", "Originally considered only a mild success, this Austrian waltz has become of the most popular pieces of music in the classical repertoire.", "5", "138", "62"},
        new string[]{"Are U Ready 4 Thiz?", "Are U Ready", "areuready", "2022", "Tootbox Studio", "Doomcore", "An extremely dark, edgy, and cool electronic track. Are U Ready... to take on these clutch beats?", "7", "112", "150"},
        new string[]{"Stars and Stripes Forever", "Stars & Stripes", "starsandstripes", "1896", "John Philip Sousa", "March", "After a 1987 act of the U.S. Congress, this became the official National March of the United States of America.", "8", "154", "126"},
        new string[]{"SkaBIRD", "SkaBIRD", "skabone", "2020", "Tootbox Studio", "Ska", "A ska song, because everyone online seemed to want one. Are you happy now? Please leave me alone.", "6", "167", "165"},
        new string[]{"Beethoven's Fifth Symphony", "Beethoven's Fifth", "beethovensfifth", "1808", "Ludwig Von Beethoven", "Symphony", "One of the most famous classical pieces of all time. Beethoven really killed it with this one.", "7", "101", "84"},
        new string[]{"God Save the King", "God Save the King", "godsave", "1744", "Unknown", "Anthem", "The royal anthem in most Commonwealth realms and their territories, this is also known as ''Our Country Tis Of Thee'' in the United States.", "2", "67", "80"},
        new string[]{"Rosamunde (Beer Barrel Polka)", "Rosamunde", "rosamunde", "1927", "Jaromir Vejvoda", "Polka", "This polka, originally written by a Czech musician, swept the world in popularity throughout World War II.", "6", "101", "128"},
        new string[]{"Ode to Joy", "Ode to Joy", "ode", "1824", "Beethoven", "Symphony", "Loosely based on a ode by Friedrich Schiller, this heavenly piece was adopted as the ''Anthem of Europe'' in 1972.", "2", "103", "120"},
        new string[]{"O Canada", "O Canada", "ocanada", "1880", "Calixa Lavallée", "Anthem", "Originally commissioned for the Saint-Jean-Baptiste Day banquet in 1880, this didn't become the de facto anthem until 1939.", "3", "68", "105"},
        new string[]{"Trombone Fuerte", "Trombone Fuerte", "merengue", "2021", "Tootbox Studio", "Merengue", "Our sad attempt at composing a merengue song, a fast paced Latin American dance originating in the Dominican Republic.", "9", "85", "165"},
        new string[]{"Auld Lang Syne (CHAMP MIX)", "Auld Lang Syne", "auld", "1788", "Robert Burns", "Folk Song", "Classic folk song commonly sung on New Years, with lyrics from a Scottish poem and music based on a traditional Scots folk melody.", "7", "124", "145"},
        new string[]{"Jarabe Tapatío (Mexican Hat Dance)", "Jarabe Tapatío", "jarabe", "1800s", "Jesús González Rubio", "Dance", "Commonly performed by mariachi bands, this is the national dance of Mexico. The dance represents a courtship ritual and absolutely slaps.", "9", "81", "130"},
        new string[]{"Eine Kleine (CHAMP MIX)", "Eine (CHAMP MIX)", "einefinal", "1787", "Wolfgang Amadeus Mozart", "Remix", "The Trombone Champ played this so badly, while reeking of hot dogs so horrendously, that Music as we know it was destroyed and reborn.", "10", "101", "190"}
    };
}
