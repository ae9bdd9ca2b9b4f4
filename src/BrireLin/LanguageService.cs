using UnityEngine;

namespace BrireLin
{
	/// <summary>
	/// The language of the phone, for the localized images.
	/// </summary>
	public class LanguageService
	{
		private static LanguageService instance;

		public static LanguageService Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new LanguageService();
				}
				return instance;
			}
		}

		public Language Language
		{
			get { return new Language(Application.systemLanguage.ToString()); }
		}
	}

	public class Language
	{
		/// <summary>
		/// The system language's name, such as "Chinese" or "English".
		/// </summary>
		public string Name;

		public Language(string name)
		{
			Name = name;
		}
	}
}
