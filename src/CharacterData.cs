/// <summary>
/// Immutable record for one character, built from one line of the character data file.
/// </summary>
public class CharacterData {
	
	private string m_sCharacterName;
	private string m_sCharacterNickName;
	private int m_iCharacterGoldValue;
	
	/// <summary>
	/// name picks the prefab and the sounds, nickName is what the shop shows, goldValue is the
	/// unlock price.
	/// </summary>
	public CharacterData( string name, string nickName, int goldValue ) {
		m_sCharacterName = name;
		m_sCharacterNickName = nickName;
		m_iCharacterGoldValue = goldValue;
	}
	
	public string CharacterName {
		get {
			return this.m_sCharacterName;
		}
	}
	
	public string CharacterNickName {
		get {
			return this.m_sCharacterNickName;
		}
	}
	
	public int CharacterGoldValue {
		get {
			return this.m_iCharacterGoldValue;
		}
	}
}
