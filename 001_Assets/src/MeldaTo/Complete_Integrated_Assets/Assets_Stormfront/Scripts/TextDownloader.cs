using System.Collections;
using UnityEngine;

// Downloads one game data file ("Download Game data" in the start menu), stores it where GVar's CSV init reads it
// and tells Main when it is done.
public class TextDownloader : MonoBehaviour
{
	// Where the game data files are served (by the game server's host).
	public static string downloadUrl = "http://game-server.example:10002/csv/";
	
	public void DownloadFile(CSVType type)
	{
		StartCoroutine(Download(type));
	}
	
	private IEnumerator Download(CSVType type)
	{
		WWW www = new WWW(downloadUrl + CSVCheckAndUpdateFiles.GetFileName(type));
		while (!www.isDone)
		{
			yield return null;
		}
		
		if (www.error != null || www.text.Length == 0)
		{
			Debug.Log("Download of " + type + " failed: " + www.error);
		}
		else
		{
			CSVCheckAndUpdateFiles.UpdateFile(type, www.text);
			Main main = FindObjectOfType<Main>();
			if (main != null)
			{
				main.OneCSVFileDownloadedSuccesfully();
			}
		}
		Destroy(gameObject);
	}
}
