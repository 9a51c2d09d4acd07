/// <summary>
/// Holds one track's details, filled by SaverLoader.loadTrackData from a data_tracktitles row.
/// </summary>
public class SingleTrackData
{
	public string trackname_long;

	public string trackname_short;

	public string year;

	public string artist;

	public string desc;

	public string genre;

	public int difficulty;

	public int tempo;

	public int length;

	public int trackindex;

	public string trackref;
}
