using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Run {

	[Fact]
	public void StartUpShowsSavedValuesAndPlacesTheBannerOnce () {
		PlayerPrefs.SetInt ("Coins", 25);
		PlayerPrefs.SetInt ("HighScore1", 90);
		PlayerPrefs.SetInt ("HighScore5", 10);
		PlayerPrefs.SetString ("Name1", "Ann");
		PlayerPrefs.SetString ("Name5", "Eve");
		PlayerPrefs.Save ();
		Start ("tap Setting", "tap SoundOn");
		Assert.Equal ("25", Text ("coinImage"));
		Assert.Equal ("90", GameObject.Find ("Canvas").GetComponent<MainScript> ().highScoreText [0].text);
		Assert.Equal (new[] { "Ann", null, null, null, "Eve" }, GameObject.Find ("Canvas").GetComponent<MainScript> ().names.Select (t => t.text));
		Assert.Equal (1, Count ("Scriptmanager(Clone)"));
		Assert.Single (printed.ToString ().Split ('\n'), line => line == "[ads] banner shown");
	}
}
