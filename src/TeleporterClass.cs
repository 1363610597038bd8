// A teleporter's exit cell. InGameManager.teleporteri keys it by its entry cell, "x:y".
[System.Serializable]
public class TeleporterClass
{
	public int x1;
	public int y1;
}
