/*
 * Plain record for one friend row: the constructor sets every field once, and the friends menu
 * reads them directly, using the alliance fields only when belongsToAlliance is true.
 */
using UnityEngine;
using com.ootii.Messages;

public class FriendsInfo
{
  public FriendsInfo(string pName, long pId, int rank, bool inAlliance, string aName, long aId, string title, short banner, short frame, Texture2D picture, int playerLevel)
  {
    this.friendName = pName;
    this.friendId = pId;
    this.playerRank = rank;
    // The friends coroutine passes true here exactly when the friend's alliance id is nonzero.
    this.belongsToAlliance = inAlliance;
    this.allianceName = aName;
    this.friendAllianceId = aId;
    this.friendTitleInAlliance = title;
    this.allianceBanner = banner;
    this.allianceFrame = frame;
    this.picture = picture;
    this.playerLevel = playerLevel;
  }

  public string friendName;
  public long friendId;
  public int playerRank;
  public bool belongsToAlliance;
  public string allianceName;
  public long friendAllianceId;
  public string friendTitleInAlliance;
  public short allianceBanner;
  public short allianceFrame;
  public Texture2D picture;
  public int playerLevel;

}
