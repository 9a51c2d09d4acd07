/*
 * Serializable settings record that SaverLoader writes to and reads from the settings .dat file
 * with BinaryFormatter. Field initializers give the defaults for a freshly created object. A
 * deserialized file can still hold zeros, which tryToLoadSettings replaces for several fields.
 */
using System;

[Serializable]
public class SavedSettings
{
	public int res_w = 1920;

	public int res_h = 1080;

	public int pref_player;

	public int pref_trombone;

	public int pref_sfx;

	public float maxvolume = 1f;

	public float maxvolume_tromb = 1f;

	public float maxvolume_airhorn = 1f;

	public float sensitivity = 1f;

	public int fullscreenmode;

	public bool vsync;

	public bool jumpscare = true;

	public int baboonqty;

	public int baboonpref;

	public int mousecontrolmode;

	public float mouse_smoothing = 30f;

	public int latencyadjust;

	public bool acc_reduceflashing;

	public bool acc_reducechestclicks;

	public bool acc_disablesongbgs;

	public bool acc_unlockhatches;

	public int mouse_movementmode;

	public bool calibrationscreen;

	public int aud_buffersize = 512;

	public bool acc_nochampbloom;

	public int antialiasing;

	public bool acc_autotoot;

	public int scroll_mode;

	public int targetframerate = 144;

	public bool mute_previews;

	public bool disable_mouse_tooting;

	/// <summary>
	/// One flag per key slot, 51 in all; createDefaultKeyboardBindings fills the same-sized array
	/// when this is missing.
	/// </summary>
	public bool[] keyboard_tooting_keys = new bool[51];

	public float maxvolume_music = 1f;
}
