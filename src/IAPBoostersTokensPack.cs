/// What a crate grants: boosters for a time, tokens and experience.
public class IAPBoostersTokensPack {
	public int boostersTimeMinutes;
	public int addExperiencePoints;
	public eBooster[] boosters;
	public TokenCount[] tokens;

	public IAPBoostersTokensPack(int boostersTimeMinutes, int addExperiencePoints, eBooster[] boosters, TokenCount[] tokens) {
		this.boostersTimeMinutes = boostersTimeMinutes;
		this.addExperiencePoints = addExperiencePoints;
		this.boosters = boosters;
		this.tokens = tokens;
	}
}
