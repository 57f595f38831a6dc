using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using DraneTro.Core.Services.Localization;

namespace DraneTro.Mobile.Infrastructure.Localization
{
	/// <summary>
	/// Loads the mobile overlay strings (embedded resources ending in <c>mobile.{lang}.json</c>)
	/// and adds them as a supplement to the localization catalogue for each supported language.
	/// </summary>
	public static class MobileStringSupplement
	{
		/// <summary>
		/// Only these codes are loaded; a resource for any other language is ignored even if
		/// embedded.
		/// </summary>
		private static readonly string[] Languages = { "en", "pl", "ru", "de", "it", "ua" };

		public static void Apply(ILocalizationService localization)
		{
			var assembly = typeof(MobileStringSupplement).Assembly;
			var names = assembly.GetManifestResourceNames();
			foreach (var lang in Languages)
			{
				// Suffix match so the resource namespace prefix does not matter; if several
				// resources share the suffix, the first listed wins.
				var resource = names.FirstOrDefault(n =>
					n.EndsWith($"mobile.{lang}.json", StringComparison.OrdinalIgnoreCase));
				// A missing resource, stream or null JSON just skips that language. Malformed JSON
				// throws out of Apply and stops the remaining languages.
				if (resource == null) continue;
				using var stream = assembly.GetManifestResourceStream(resource);
				if (stream == null) continue;
				using var reader = new StreamReader(stream);
				var dict = JsonSerializer.Deserialize<Dictionary<string, string>>(reader.ReadToEnd());
				if (dict != null) localization.AddSupplement(lang, dict);
			}
		}
	}
}
