/*
 * Builds a profile with client id, department id, update time and subsystem list from one of three
 * sources: a received 'F' packet, a GoldenServerData object, or a database row with its
 * ProfileParam child rows. The id and subsystem fields are inherited from PacketData, and
 * ProfileId stays -1 unless the profile was loaded from the database.
 */
using System;
using System.Data;
using System.Text;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Communication;
using MeldeTo.ProX.Common.Db;

namespace MeldeTo.ProX.Common.Data 
{
  [ Serializable ]
  public sealed class ProfileData : PacketData
  {
    public static readonly int TableCount = 10;

    #region Properties ...
    private DateTime _updTime;
    public DateTime UpdateTime { get { return _updTime; } }

    private int _profileId = -1;
    public int ProfileId { get { return _profileId; } }
    #endregion

    #region Constructors and Parsers ...
    public ProfileData(Packet pkt) :
      base () {
      // Any failure here, including the argument checks, reaches the caller as a
      // MalformedPacketException carrying the packet.
      try {
        if(pkt.Command != 'F') throw new ArgumentException("Profile packet expected but " + pkt.Command + " found", "pkt");
        string[] strings = pkt.GetStrings();
        if(strings.Length < 4) throw new ArgumentException("Malformed profile packet", "pkt");
        _clientId = strings[0];
        _departmentId = strings[1];
        // The third string is not read; subsystem fields start at index 4.
        _updTime = DbUtil.ParseDate(strings[3]);
        ParseSubsystems(strings, 4);
      } catch(Exception e) {
        throw new MalformedPacketException(pkt, e);
      }
    }

    public ProfileData(GoldenServerData svr) :
      base() {
      _profileId = -1;
      _clientId = svr.ClientId;
      _departmentId = svr.DepartmentId;
      _updTime = svr.UpdateTime;
      _sub = new SubsystemData[svr.SubsystemData.Length];
      for(int si = 0; si < _sub.Length; si++) _sub[si] = new SubsystemData(this, svr.SubsystemData[si]);
    }

    public ProfileData(DataRow profile) :
      base() {
      _profileId = (int) profile["profileid"];
      _clientId = DbUtil.Parse(profile["clientid"]);
      _departmentId = DbUtil.Parse(profile["departmentid"]);
      _updTime = DbUtil.ParseDate(profile["updtime"]);
      StringBuilder buffer = new StringBuilder();
      // Parameter values are concatenated in child-row order and split on null characters, and the
      // resulting list is parsed from index 0 because, unlike the packet form, it has no header
      // fields in front.
      foreach(DataRow param in profile.GetChildRows("ProfileParam")) buffer.Append(param["pvalue"]);
      string[] strings = DbUtil.Parse(buffer.ToString()).Split('\0');
      ParseSubsystems(strings, 0);
    }
    #endregion

    #region Utility Functions ...
    public static ProfileData[] GetProfileData(DataSet data) {
      // A DataSet with no tables yields an empty array; otherwise one profile is created per row
      // of the profile table.
      if(data.Tables.Count == 0) return new ProfileData[0];
      ProfileData[] profile = new ProfileData[data.Tables["profile"].Rows.Count];
      for(int pi = 0; pi < profile.Length; pi++) profile[pi] = new ProfileData(data.Tables["profile"].Rows[pi]);
      return profile;
    }
    #endregion
  }
}
