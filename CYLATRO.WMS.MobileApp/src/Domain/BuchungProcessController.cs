/*
 * Base for booking controllers that announce booking results through TextBroadcastService as a
 * display text plus a spoken text. For a success with an ArtikelKey above zero,
 * SettingsData.BuchungSuccessBroadcast chooses between the per-article quantity (Bin), the total
 * (Post), or both combined; without an article key only the total is announced. Texts come from
 * localization keys filled with formatted quantities and storage place names. In a WMS store the
 * place is formatted for speech; otherwise the localized standard place name is used, and in the
 * per-article and combined texts the single quotes around it are removed. Errors go out as an
 * Alert.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Utils;
#nullable enable
namespace CYLATRO.WMS.MobileApp.Domain
{
	public abstract class BuchungProcessController : ProcessController
	{
		/// <summary>
		/// When false, spoken confirmations name the article by its (possibly shortened) number
		/// instead of ArtikelName.
		/// </summary>
		private readonly bool _isSpeechNameEnabled;

		protected BuchungProcessController(IProcessControllerParams parameters) : base(parameters)
		{
		}

		protected void BroadcastBuchungSuccess(
			EinlagerungResult result,
			string buchungSuccessText,
			string? buchungSuccessSpeechText = null)
		{
			// The total is the count that GetAnzahl derives from the successfully booked piece
			// count and quantity.
			BroadcastBuchungSuccess(
				result,
				result.ErfolgreichGebuchteStueckzahl.GetAnzahl(result.ErfolgreichGebuchteMenge),
				buchungSuccessText,
				buchungSuccessSpeechText);
		}

		protected void BroadcastBuchungSuccess(
			WarenBuchungSuccessfull? result,
			decimal total,
			string buchungSuccessText,
			string? buchungSuccessSpeechText = null)
		{
			// A null result produces no broadcast at all.
			if (result == null)
			{
				return;
			}

			// An ArtikelKey of zero or below always leads to the total-only announcement, whatever
			// the setting.
			if (result.ArtikelKey > 0)
			{
				if (SettingsData.BuchungSuccessBroadcast == BuchungSuccessBroadcastOption.Bin)
				{
					BroadcastBuchungSuccessBinQuantity(result);
				}
				else if (SettingsData.BuchungSuccessBroadcast == BuchungSuccessBroadcastOption.Post)
				{
					BroadcastBuchungSuccessTotalQuantity(
						total,
						result.WarenLagerPlatzName,
						buchungSuccessText,
						buchungSuccessSpeechText);
				}
				else
				{
					BroadcastBuchungSuccessBoth(result, total, buchungSuccessText, buchungSuccessSpeechText);
				}
			}
			else
			{
				BroadcastBuchungSuccessTotalQuantity(
					total,
					result.WarenLagerPlatzName,
					buchungSuccessText,
					buchungSuccessSpeechText);
			}
		}

		protected virtual void BroadcastBuchungError(EinlagerungResult? result, string buchungSuccessText)
		{
			if (result == null)
			{
				return;
			}

			var anzahl =
				result.ErfolgreichGebuchteStueckzahl.GetAnzahl(result.ErfolgreichGebuchteMenge);

			// buchungSuccessText is used as the localization key here, filled with the booked
			// count, the place name and the number of article input errors.
			var errorText = LocalizationProvider.Localize(buchungSuccessText,
				MengeFormatter.FormatMenge(anzahl), result.WarenLagerPlatzName,
				result.FehlerBeiArtikelEingabe!.Count);

			TextBroadcastService.Broadcast(TextBroadcastType.Alert, errorText);
		}

		private void BroadcastBuchungSuccessBinQuantity(WarenBuchungSuccessfull? result)
		{
			if (result == null)
			{
				return;
			}

			// The per-article announcement uses the current stock values
			// StueckzahlAktuell/MengeAktuell rather than the booked amounts.
			var anzahl = result.StueckzahlAktuell.GetAnzahl(result.MengeAktuell);
			var stueck = MengeFormatter.FormatMenge(anzahl);
			var artikelnummer = WrapLargeString(result.ArtikelNummer);

			var platz = IsWmsLager ? result.WarenLagerPlatzName : LocalizationProvider.Localize("StandardLagerPlatzName");
			var success = LocalizationProvider.Localize("Buchung_Success");
			var text = LocalizationProvider.Localize("Einzelbuchung_Success", stueck, artikelnummer, platz);
			var infotext = success + " " + text;
			var platzTextToSpeech = IsWmsLager ? TextToSpeechFormatter.FormatLagerplatz(platz) : platz;

			var confirm = string.IsNullOrEmpty(result.ArtikelName) || !_isSpeechNameEnabled
				? LocalizationProvider.Localize("Einzelbuchung_Success_Speech", stueck, artikelnummer,
					platzTextToSpeech)
				: LocalizationProvider.Localize("Einzelbuchung_Success_Speech_WithName", stueck, result.ArtikelName,
					platzTextToSpeech);
			// Outside a WMS store the quoted place is unquoted in both texts; for example, a text
			// containing 'A1' shows A1.
			TextBroadcastService.Broadcast(TextBroadcastType.Confirm,
				IsWmsLager ? infotext : infotext.Replace("'" + platz + "'", platz),
				IsWmsLager ? confirm : confirm.Replace("'" + platz + "'", platz));
		}

		private void BroadcastBuchungSuccessTotalQuantity(decimal total, string? platz, string buchungSuccessText,
			string? buchungSuccessSpeechText)
		{
			var success = LocalizationProvider.Localize("Buchung_Success");
			// The spoken key falls back to the display key when no speech key is given.
			var textToSpeech = buchungSuccessSpeechText ?? buchungSuccessText;
			var stueck = MengeFormatter.FormatMenge(total);
			// Outside a WMS store the display text is built from the spoken key as well.
			var text = LocalizationProvider.Localize(IsWmsLager ? buchungSuccessText : textToSpeech, stueck, platz);
			var infotext = success + " " + text;

			var platzSpeech = IsWmsLager ? TextToSpeechFormatter.FormatLagerplatz(platz) : platz;
			var confirm = LocalizationProvider.Localize(textToSpeech, stueck, platzSpeech);
			TextBroadcastService.Broadcast(TextBroadcastType.Confirm,
				infotext, confirm);
		}

		private void BroadcastBuchungSuccessBoth(WarenBuchungSuccessfull? result, decimal total,
			string buchungSuccessText, string? buchungSuccessSpeechText)
		{
			var textToSpeech = buchungSuccessSpeechText ?? buchungSuccessText;

			var anzahl = result.StueckzahlAktuell.GetAnzahl(result.MengeAktuell);
			var stueck = MengeFormatter.FormatMenge(anzahl);
			var artikelnummer = WrapLargeString(result.ArtikelNummer);

			var platz = IsWmsLager ? result.WarenLagerPlatzName : LocalizationProvider.Localize("StandardLagerPlatzName");

			var gesamtStueck = MengeFormatter.FormatMenge(total);
			var text = LocalizationProvider.Localize(textToSpeech, gesamtStueck, platz);

			var einzelText = LocalizationProvider.Localize("Einzelbuchung_Success", stueck, artikelnummer, platz);
			// The combined display text puts the total sentence first, followed by the per-article
			// sentence; the spoken text follows the same order.
			var einzelInfotext = text + " " + einzelText;

			var platzSpeech = IsWmsLager ? TextToSpeechFormatter.FormatLagerplatz(platz) : platz;
			var voiceOutputText = LocalizationProvider.Localize(textToSpeech, gesamtStueck, platzSpeech);
			var einzelVoiceOutput = string.IsNullOrEmpty(result.ArtikelName) || !_isSpeechNameEnabled
				? LocalizationProvider.Localize("Einzelbuchung_Success_Speech", stueck, artikelnummer,
					platzSpeech)
				: LocalizationProvider.Localize("Einzelbuchung_Success_Speech_WithName", stueck,
					WrapLargeString(result.ArtikelName, false), platzSpeech);
			var einzelVoice = voiceOutputText + " " + einzelVoiceOutput;

			TextBroadcastService.Broadcast(TextBroadcastType.Confirm,
				IsWmsLager ? einzelInfotext : einzelInfotext.Replace("'" + platz + "'", platz),
				IsWmsLager ? einzelVoice : einzelVoice.Replace("'" + platz + "'", platz));
		}

		/// <summary>
		/// Strings longer than 32 characters are cut to 32, and "..." is appended unless appendDots
		/// is false. For example, a 40-character article number becomes 35 characters; article
		/// names in speech are cut without dots.
		/// </summary>
		private static string WrapLargeString(string number, bool appendDots = true)
		{
			if (number.Length <= 32)
			{
				return number;
			}

			var artikelnummerShorted = number.Substring(0, 32);
			if (appendDots)
			{
				artikelnummerShorted += "...";
			}

			return artikelnummerShorted;
		}
	}
}
