/*
 * Resolves Country components from region GameObjects: the first defend region is our country, the
 * attack and protect pickers choose uniformly at random, and GetCountryByID searches both lists.
 * Every region needs a Country component, and defendRegions must be non-empty.
 */
using UnityEngine;

public class NationCampaign : MonoBehaviour {
	public GameObject[] attackRegions;
	public GameObject[] defendRegions;
	
	public Country GetOurCountry()
	{
		return defendRegions[0].GetComponent<Country>();
	}
	/// <summary>
	/// Returns a one-element array holding only the first defend region's country.
	/// </summary>
	public Country[] GetOurCounties()
	{
		return new[]{defendRegions[0].GetComponent<Country>()};
	}
	
	public Country GetAttackCountry()
	{
		// Random.Range with int bounds excludes the maximum, so any index from 0 to Length - 1 can
		// be picked.
		return attackRegions[Random.Range(0, attackRegions.Length)].GetComponent<Country>();
	}
	public Country[] GetAttackCountries()
	{
		Country[] res = new Country[attackRegions.Length];
		for (int i=0; i<res.Length; i++)
			res[i] = attackRegions[i].GetComponent<Country>();
		return res;
	}
	
	
	public Country GetProtectCountry()
	{
		return defendRegions[Random.Range(0, defendRegions.Length)].GetComponent<Country>();
	}
	public Country[] GetProtectCountries()
	{
		Country[] res = new Country[defendRegions.Length];
		for (int i=0; i<res.Length; i++)
			res[i] = defendRegions[i].GetComponent<Country>();
		return res;
	}
	
	/// <summary>
	/// Defend regions are searched before attack regions and the first match wins on duplicate ids;
	/// an unknown id returns our country rather than null.
	/// </summary>
	public Country GetCountryByID(int id)
	{
		foreach (GameObject g in defendRegions)
			if (g.GetComponent<Country>().countryID == id)
				return g.GetComponent<Country>();
		foreach (GameObject g in attackRegions)
			if (g.GetComponent<Country>().countryID == id)
				return g.GetComponent<Country>();
		return defendRegions[0].GetComponent<Country>();
	}
}
