// Stand-in for the maker's web services: sent when the profile is saved, so listeners write their values.
public class MessageBlurstSaveProfile : Message
{
	public EvvivanProfile profile;
	
	public MessageBlurstSaveProfile(EvvivanProfile profile) : base("blurst")
	{
		this.profile = profile;
	}
	
	public override void Main() { }
}
