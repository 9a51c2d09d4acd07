/*
 * Holds the song tables as plain data: two fixed catalogues of string rows and one typed record
 * for a user-made chart. No method here reads or changes them. Each class only builds its values
 * when an instance is created, so any code that indexes the rows must know the column order by
 * position. The catalogue and playtest tables share their first ten columns, but only the full
 * catalogue has an eleventh, and the same song sits at different row numbers in each. The custom
 * record keeps difficulty and tempo as int, while the tables keep them as text that needs parsing.
 */
using UnityEngine;

/// <summary>
/// The only logic is the field initializer, so every new SongData allocates its own fifty-row table
/// and edits to one instance never reach another. Inside these C# string literals '' is two
/// apostrophe characters, not an escape, so text like ''Sunrise,'' is stored with both. Accented
/// letters such as the é in Gymnopédie come straight from the source text, so saving this file in
/// an encoding that cannot hold them changes the data.
/// </summary>
[System.Serializable]
public class SongData
{
    /// <summary>
    /// Fifty rows, [0] for the warm-up through [49] for the last remix, each holding exactly eleven
    /// strings in the same column order, so a lookup is data_tracktitles[row][column]: [0][2] gives
    /// "warmup" and [23][8] gives "42". Every value is text, so numeric columns need parsing, as
    /// int.Parse("42") gives 42. Column 3 will not parse as a number in every row, because entries
    /// such as "n/a" or "1600s" make int.Parse throw FormatException. Column 10 is digits only in
    /// every row, at most seven digits, so it fits an int.
    /// </summary>
    public string[][] data_tracktitles = new string[][]{
        new string[]{"Warm-Up", "Warm-Up", "warmup", "n/a", "n/a", "Warm-Up", "Warm up your trombone with this simple warm-up. Perfect for first-timers!", "1", "72", "100", "1100370"},

        new string[]{"Take Me Out To The Ball Game", "Ball Game", "ballgame", "1908", "Norworth & Von Tilzer", "Singalong", "This has become the theme song of North American baseball, although neither of the song's authors had attended a game at the time of its writing.", "3", "86", "60", "2424750"},
        new string[]{"Old Gray Mare", "Old Gray Mare", "mare", "1887", "Thomas F. McNulty ", "Folk", "Written by the seven-time Mayor of Baltimore, Maryland, some believe this song is about the horse ''Lady Suffolk.''", "5", "77", "162", "1795860"},
        new string[]{"Eine Kleine Nachtmuzik (Trap Mix)", "Eine Kleine", "eine", "1787", "Wolfgang Amadeus Mozart", "Serenade", "This serenade was written for strings, but we've added trombone and ''trap drums.'' Mozart would have approved.", "5", "115", "140", "2981330"},
        new string[]{"Sakura Sakura", "Sakura", "sakura", "1600s", "Unknown", "Folk Song", "This traditional Japanese folk song, dating back to the Edo period, celebrates the beautiful Cherry Blossoms of spring.", "2", "81", "84", "1191920"},
        new string[]{"When the Saints Go Marching In", "The Saints", "saintsgomarchingin", "1900s", "Unknown", "Jazz", "This famous song, commonly associated with New Orleans Jazz, may have evolved from early gospel pieces.", "5", "115", "190", "2770740"},
        new string[]{"Happy Birthday to You (Ska Mix)", "Happy Birthday", "birthday", "1893", "Patty & Mildred Hill", "Traditional", "The most recognized song in the English language. We've all sung this one before... but now you can play it on the trombone!", "5", "84", "185", "2654750"},
        new string[]{"Trombone Skyze", "Trombone Skyze", "blowfly", "2021", "Tootbox Studio", "House", "This electronic track is an attempt to capture what it feels like to play the trombone.", "4", "144", "130", "2718510"},
        new string[]{"Mars, The Bringer Of War", "mars", "marsholst", "1918", "Gustav Holst", "Classical", "The most famous piece from Holst's orchestral suite ''The Planets,'' this is also one of the most famous pieces written in a 5/4 time signature.", "4", "140", "145", "5106580"},
        new string[]{"Dance of the Sugar Plum Fairy", "Sugar Plum Fairy", "sugarplum", "1892", "Pyotr Ilyich Tchaikovsky", "Ballet", "This piece, from the second act of The Nutcracker ballet, is instantly recognizable and has earned enormous popularity.", "5", "98", "120", "1354310"},
        new string[]{"The Celebrated Chop Waltz", "Chop Waltz", "chopsticks", "1877", "Euphemia Allen", "Waltz", "This widely-known waltz is often played by new students of the piano, and now you can finally play it on a disgusting virtual trombone!", "6", "80", "55", "1539180"},
        new string[]{"Baboons!", "Baboons!", "baboons", "2021", "Tootbox Studio", "Baboonstep", "Baboons! Baboons! Baboons! Baboons! Baboons! Baboons! Baboons! Baboons! Baboons! Baboons! Baboons! Baboons! Baboons! Baboons! Baboons! Baboons! Baboons!", "6", "96", "130", "1357930"},
        new string[]{"Also Sprach Zarathustra", "Zarathustra", "alsosprach", "1896", "Richard Strauss", "Tone Poem", "The first part of this piece, titled ''Sunrise,'' became famous after being used in the film 2001: A Space Odyssey.", "1", "86", "50", "650070"},
        new string[]{"Long-Tail Limbo", "Long-Tail Limbo", "tundra", "2020", "Max Tundra", "Electronic", "An original electronic piece written by the legendary maximalist MAX TUNDRA.", "5", "89", "155", "3427700"},
        new string[]{"The Entertainer", "Entertainer", "entertainer", "1902", "Scott Joplin", "Piano Rag", "This piece, performed solo or sold as rolls for automated player pianos, sounds much better with the addition of a trombone.", "7", "77", "140", "1265920"},
        new string[]{"Gymnopédie No.1", "Gymnopédie", "gymnopedie", "1888", "Erik Satie", "Romantic", "One of the most famous solo piano pieces ever written, Gymnopédie No.1 is also considered an important precursor to modern ambient music.", "5", "155", "80", "2573130"},
        new string[]{"Skip To My Lou", "Skip To My Lou", "skiptomylou", "1840s", "Unknown", "Squaredance", "Possibly derived from a Creole folk song, this dance was popular during Abraham Lincoln's youth in southern Indiana.", "5", "73", "140", "1462330"},
        new string[]{"The Star-Spangled Banner", "Star-Spangled", "anthem", "1773", "Smith & Key", "Anthem", "Later given new lyrics and adopted as the National Anthem of the United States, this song was originally written in 1780 for the London's Anacreontic Society.", "5", "72", "90", "1393390"},
        new string[]{"Martian Killbots!!!", "Martian Killbots", "killbots", "2008", "Tootbox Studio", "Rock", "Martians attack in this remaster of a track from an old Tootbox Studio album, titled ''Choose Your Own Adventure!''", "3", "120", "112", "2538530"},
        new string[]{"Entry of the Gladiators", "Gladiators", "gladiators", "1897", "Julius Fucik", "March", "Named because of Fucik's personal interest in the Roman Empire, this has become one of the most widely-known pieces of circus music.", "8", "83", "115", "1884690"},
        new string[]{"Hava Nagila", "Hava Nagila", "havanagila", "1800", "Abraham Zevi Idelsohn", "Folk", "One of the first modern folk songs in the Hebrew language, this has become a staple at Jewish weddings and bar/bat mitzvah celebrations.", "5", "123", "150", "3303790"},
        new string[]{"Funiculi, Funicula", "Funiculi Funicula", "funiculi", "1880", "Luigi Denza", "Classical", "This famous Italian song was written to commemorate the opening of a funicular railway on Mount Vesuvius. But nowadays, it makes people think of pizza pizza pizza!", "6", "121", "125", "2927240"},
        new string[]{"William Tell Overture", "William Tell", "williamtell", "1829", "Gioachino Rossini", "Overture", "Originally the overture for an opera, this piece has been widely used, and widely parodied, over time.", "8", "112", "145", "2026780"},
        new string[]{"Taps", "Taps", "taps", "1862", "Butterfield & Norton", "Call", "This twenty-four-note military melody, commonly played at military funerals, was originally used to signal lights out. It's very important that you play this respectfully!", "3", "42", "45", "343280"},
        new string[]{"Down by the Riverside", "The Riverside", "dbtriverside", "1800s", "Unknown", "Spiritual", "This African American spiritual, which dates back to before the Civil War, is now a staple of New Orleans Jazz.", "5", "133", "205", "3075270"},
        new string[]{"The Blue Danube Waltz", "Blue Danube", "bluedanube", "1866", "Johann Strauss II", "Waltz", "Originally considered only a mild success, this Austrian waltz has become of the most popular pieces of music in the classical repertoire.", "5", "138", "62", "3758500"},
        new string[]{"Are U Ready 4 Thiz?", "Are U Ready", "areuready", "2022", "Tootbox Studio", "Doomcore", "An extremely dark, edgy, and cool electronic track. Are U Ready... to take on these clutch beats?", "7", "112", "150", "1845000"},
        new string[]{"Stars and Stripes Forever", "Stars & Stripes", "starsandstripes", "1896", "John Philip Sousa", "March", "After a 1987 act of the U.S. Congress, this became the official National March of the United States of America.", "8", "154", "126", "3779440"},
        new string[]{"The Washington Post March", "W. Post March", "wpmarch", "1889", "John Philip Sousa", "March", "This Sousa piece was written for an essay contest and became one of the most popular marches of all time. This rendition was performed by the US Marine Band.", "7", "154", "120", "3139300"},
        new string[]{"SkaBIRD", "SkaBIRD", "skabone", "2020", "Tootbox Studio", "Ska", "A ska song, because everyone online seemed to want one. Are you happy now? Please leave me alone.", "6", "167", "165", "4502110"},
        new string[]{"Beethoven's Fifth Symphony", "Beethoven's Fifth", "beethovensfifth", "1808", "Ludwig Von Beethoven", "Symphony", "One of the most famous classical pieces of all time. Beethoven really killed it with this one.", "7", "101", "84", "1450660"},
        new string[]{"God Save the King", "God Save the King", "godsave", "1744", "Unknown", "Anthem", "The royal anthem in most Commonwealth realms and their territories, this is also known as ''Our Country Tis Of Thee'' in the United States.", "2", "67", "80", "946030"},
        new string[]{"Rosamunde (Beer Barrel Polka)", "Rosamunde", "rosamunde", "1927", "Jaromir Vejvoda", "Polka", "This polka, originally written by a Czech musician, swept the world in popularity throughout World War II.", "6", "101", "128", "2194460"},
        new string[]{"Ode to Joy", "Ode to Joy", "ode", "1824", "Beethoven", "Symphony", "Loosely based on a ode by Friedrich Schiller, this heavenly piece was adopted as the ''Anthem of Europe'' in 1972.", "2", "103", "120", "2152070"},
        new string[]{"Old MacDonald", "Old MacDonald", "omacdonald", "1706", "Thomas d'Urfey", "Folk Songs", "This famous folk song about a dude with a farm dates back to the 1700s, or possibly earlier. His animals make funny noises, and now you can too!", "7", "105", "130", "2078950"},
        new string[]{"O Canada", "O Canada", "ocanada", "1880", "Calixa Lavallée", "Anthem", "Originally commissioned for the Saint-Jean-Baptiste Day banquet in 1880, this didn't become the de facto anthem until 1939.", "3", "68", "105", "1519920"},
        new string[]{"Danny Boy", "Danny Boy", "odannyboy", "1910", "Frederic Weatherly", "Ballad", "This timeless Irish ballad, set to the tune of ''Londonberry Air,'' isn't typically played at full volume on a trombone. Time to change that!", "3", "118", "68", "1882430"},
        new string[]{"In The Hall of the Mountain King", "Mountain King", "hallomountainking", "1875", "Edvard Grieg", "Classical", "This famous piece, written for the play ''Peer Gynt,'' accompanies a scene in which the main character meets a host of trolls and goblins. Very spooky!", "8", "150", "120", "2581010"},
        new string[]{"Trombone Fuerte", "Trombone Fuerte", "merengue", "2021", "Tootbox Studio", "Merengue", "Our sad attempt at composing a merengue song, a fast paced Latin American dance originating in the Dominican Republic.", "9", "85", "165", "1996430"},
        new string[]{"La Marseillaise", "Marseillaise", "lamars", "1792", "Claude Joseph Rouget de Lisle", "Anthem", "Adopted as France's national anthem in 1795, this rousing European march is also used as a song of revolution. This rendition was performed by the US Navy Band.", "7", "80", "118", "2001990"},
        new string[]{"Auld Lang Syne (CHAMP MIX)", "Auld Lang Syne", "auld", "1788", "Robert Burns", "Folk Song", "Classic folk song commonly sung on New Years, with lyrics from a Scottish poem and music based on a traditional Scots folk melody.", "7", "124", "145", "3628950"},
        new string[]{"St. James Trombonery Blues", "St James Trombonery", "stjamestrombonery", "1920s", "Unknown", "Jazz", "In this parody of a classic jazz standard, a musician sees his trombone at a trombonery and contemplates his life as a tromboner.", "4", "133", "88", "1902770"},
        new string[]{"The Barber of Seville (Overture)", "Barber of Seville", "barberofseville", "1816", "Gioachino Rossini", "Opera", "Based on a French comedy of the same name, this famous opera may have been composed in only three weeks! For comparison, we've been working on this game for three hundred weeks!", "7", "141", "172", "3747300"},
        new string[]{"Jarabe Tapatío (Mexican Hat Dance)", "Jarabe Tapatío", "jarabe", "1800s", "Jesús González Rubio", "Dance", "Commonly performed by mariachi bands, this is the national dance of Mexico. The dance represents a courtship ritual and absolutely slaps.", "9", "81", "130", "2213280"},
        new string[]{"Jingle Bells (Jazz Mix)", "Jingle Bells", "jinglebells", "2022", "James Lord Pierpont", "Jazz", "Arguably the most famous Christmas song of all time! Celebrate the holidays with this jazzy rendition.", "5", "110", "182", "3152450"},
        new string[]{"Max Tundra's Silent Night", "Silent Night", "silentnight", "2022", "Max Tundra", "Electronic", "The titular ''silent'' night is not so silent in this club mix by legendary producer Max Tundra!", "4", "136", "109", "3137590"},
        new string[]{"Flight of the Bumblebee", "Bumblebee", "flightofthebumblebee", "1900", "Rimsky-Korsakov", "Opera", "One of the fastest and most chaotic well-known classical pieces, this legendary interlude is guaranteed to test your skills!", "9", "120", "154", "3716450"},
        new string[]{"Commander Tokyo, The Dancing Robot", "Commander Tokyo", "cmdrtokyo", "2022", "CV", "Electronic", "Commander Tokyo is taking the world by storm with his innovative dance moves! Can you keep up?", "9", "96", "100", "1799650"},
        new string[]{"The Sailor's Hornpipe", "Sailor's Hornpipe", "sailorshornpipe", "1700s", "Max Tundra", "Traditional", "This jaunty little jig, remixed by MAX TUNDRA, has arrived to put your skills to the test! Prepare yourself for two minutes of seafaring brutality!", "10", "120", "100", "2022380"},
        new string[]{"Eine Kleine (CHAMP MIX)", "Eine (CHAMP MIX)", "einefinal", "1787", "Wolfgang Amadeus Mozart", "Remix", "The Trombone Champ played this so badly, while reeking of hot dogs so horrendously, that Music as we know it was destroyed and reborn.", "10", "101", "190", "3330530"}
    };
}

/// <summary>
/// Shorter table of seven rows with only the first ten columns, so reading index 10 on any of its
/// rows throws IndexOutOfRangeException. Like SongData, each instance builds its own copy.
/// </summary>
[System.Serializable]
public class SongDataPlaytest
{
    /// <summary>
    /// The rows repeat catalogue entries word for word but in a different order, so row numbers do
    /// not carry over between tables. Blue Danube is [1] here and [25] in SongData, and the final
    /// remix is [6] here against [49] there. Code that moves between the two tables has to match
    /// rows by a column value such as column 2, not by index.
    /// </summary>
    public string[][] data_tracktitles = new string[][]{
        new string[]{"Warm-Up", "Warm-Up", "warmup", "n/a", "n/a", "Warm-Up", "Warm up your trombone with this simple warm-up. Perfect for first-timers!", "1", "72", "100"},
        new string[]{"The Blue Danube Waltz", "Blue Danube", "bluedanube", "1866", "Johann Strauss II", "Waltz", "Originally considered only a mild success, this Austrian waltz has become of the most popular pieces of music in the classical repertoire.", "5", "138", "62"},
        new string[]{"Old Gray Mare", "Old Gray Mare", "mare", "1887", "Thomas F. McNulty ", "Folk", "Written by the seven-time Mayor of Baltimore, Maryland, some believe this song is about the horse ''Lady Suffolk.''", "5", "77", "162"},
        new string[]{"Trombone Skyze", "Trombone Skyze", "blowfly", "2021", "Tootbox Studio", "House", "This electronic track is an attempt to capture what it feels like to play the trombone.", "4", "144", "130"},
        new string[]{"Also Sprach Zarathustra", "Zarathustra", "alsosprach", "1896", "Richard Strauss", "Tone Poem", "The first part of this piece, titled ''Sunrise,'' became famous after being used in the film 2001: A Space Odyssey.", "1", "86", "50"},
        new string[]{"William Tell Overture", "William Tell", "williamtell", "1829", "Gioachino Rossini", "Overture", "Originally the overture for an opera, this piece has been widely used, and widely parodied, over time.", "8", "112", "145"},
        new string[]{"Eine Kleine (CHAMP MIX)", "Eine (CHAMP MIX)", "einefinal", "1787", "Wolfgang Amadeus Mozart", "Remix", "The Trombone Champ played this so badly, while reeking of hot dogs so horrendously, that Music as we know it was destroyed and reborn.", "10", "101", "190"}
    };
}

/// <summary>
/// Typed shape for one user-made chart: the same kinds of facts the string tables carry, plus chart
/// content and display settings, held in named fields instead of column positions. Nothing here
/// sets defaults. A newly constructed instance therefore has null strings and arrays, zero numbers
/// and false flags until something fills them, and readers must cope with those values.
/// </summary>
[System.Serializable]
public class SongDataCustom
{
    /// <summary>
    /// Unlike the catalogue rows, nothing here depends on position, so the declaration order of
    /// these text fields does not need to follow the table columns.
    /// </summary>
    public string name;
    public string shortName;
    public string trackref;
    public string author;
    public string description;
    public string genre;
    /// <summary>
    /// Kept as a string, so values in the style of the built-in tables, such as "1800s" or "n/a",
    /// fit without conversion.
    /// </summary>
    public string year;
    public string folder;
    /// <summary>
    /// Two independent flags. The type does not stop both being true, or both false, at the same
    /// time.
    /// </summary>
    public bool bg_hasmovie;
    public bool bg_hasimage;
    /// <summary>
    /// An int, whereas the catalogue tables keep their difficulty column as text such as "10".
    /// Values there run from 1 to 10, but this field accepts any int, including zero and negatives.
    /// </summary>
    public int difficulty;
    /// <summary>
    /// Jagged array: each inner array is a separate float array with its own length. Rows need not
    /// share a size, and any of them, or the outer array itself, can be null, so a reader should
    /// check for null and check Length before indexing a position.
    /// </summary>
    public float[][] notes;
    /// <summary>
    /// A whole number. The built-in catalogue's tempo column runs from "42" to "167" as text, while
    /// this field takes the value already parsed.
    /// </summary>
    public int tempo;
    public int timesig;
    /// <summary>
    /// A float, unlike the int fields on either side, so it can hold fractional values such as
    /// 12.5.
    /// </summary>
    public float endpoint;
    public int savednotespacing;
    /// <summary>
    /// Plain float arrays whose length the type does not fix. Start and end are separate arrays, so
    /// nothing keeps them the same length or non-null.
    /// </summary>
    public float[] note_color_start;
    public float[] note_color_end;
    public int bgmove;
}
