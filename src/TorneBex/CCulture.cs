/*
 * Holds the interface strings for one language at a time, and whether that language is Hebrew. A
 * caller picks a culture with loadTexts, which fills every field of a single texts struct from a
 * fixed table of five culture names. The caller then reads the strings with getTexts and the flag
 * with isHebrew. Each load overwrites the same stored struct, so the result depends only on the
 * most recent matching call. Before any matching load, the strings are null and the flag is false.
 */
using System;


namespace TorneBex
{
    //------------------------------------------------------------------------------
    /* 
 *  Purpose: To present texts properly in different languages 
 * 
 */
    public class CCulture
    {
        /// <summary>
        /// Groups one display string per label or message. Because this is a struct, each getTexts
        /// call returns its own copy. Changes a caller makes to that copy never reach the stored
        /// set, and a later loadTexts never updates a copy already handed out.
        /// </summary>
        public struct texts
        {
            /// <summary>
            /// Each field holds finished display text, including any trailing colon, so a caller
            /// can show it without adding punctuation.
            /// </summary>
            public string model;
            public string firmware_version;
            public string firmware_available;
            public string no_firmware_available;
            public string serial_number;
            public string select_language;
            public string select_drive;
            public string ok;
            public string cancel;
            public string update_firmware;
            public string splash_scanning;
            public string tooltip_refresh_drives;
            public string no_drive_found;
            public string admin_rights;
            public string copyright;
            public string size;
            public string details;
            public string no_internet;
            public string update_in_progress;
            public string update_done;
            public string update_failed;
        }
        /// <summary>
        /// Reference to the main form, supplied only through SetDashboard; it stays null until that
        /// call is made.
        /// </summary>
        private Dashboard m_dashboard;
        /// <summary>
        /// The strings of the last matched culture; as a struct field it starts with every string
        /// null until a case in loadTexts assigns them.
        /// </summary>
        private texts m_texts;
        /// <summary>
        /// True exactly when the last loadTexts call matched he-IL, because loadTexts clears it
        /// first and only that case sets it.
        /// </summary>
        private bool m_is_hebrew;
        /// <summary>
        /// Replaces any earlier form reference; a second call overwrites the first, and passing
        /// null clears it.
        /// </summary>
        public void SetDashboard(Dashboard mainForm)
        {
            m_dashboard = mainForm;
        }
        /// <summary>
        /// Compares culture against en-US, fr-FR, es-ES, it-IT and he-IL using exact,
        /// case-sensitive string matching. Each matching case assigns all twenty-one fields, so no
        /// string from an earlier language survives a successful load. Any other name matches no
        /// case and leaves the strings as they were, including null, lower-case forms such as
        /// "en-us", and neutral names such as "fr".
        /// </summary>
        public void loadTexts(string culture)
        {

            // Cleared before the switch so that moving from he-IL to any other name turns the flag
            // off. Example: loadTexts("he-IL") followed by loadTexts("de-DE") leaves the Hebrew
            // strings in m_texts, because de-DE matches no case, while isHebrew() returns false.
            m_is_hebrew = false;
            switch (culture)
            {
                case "en-US":
                    m_texts.model = "Model:";
                    m_texts.firmware_version = "Firmware Version:";
                    m_texts.serial_number = "Serial Number:";
                    m_texts.select_language = "Select Language";
                    m_texts.select_drive = "Select Drive";
                    m_texts.ok = "OK";
                    m_texts.cancel = "Cancel";
                    m_texts.update_firmware = "Update Now";
                    m_texts.splash_scanning = "Looking for SelleTor MP3 Players";
                    m_texts.tooltip_refresh_drives = "Select this button to rescan the system for SelleTor MP3 players";
                    m_texts.no_drive_found = "SelleTor MP3 Updater could not find any SelleTor MP3 player";
                    m_texts.admin_rights = "You need to have Administrative rights to use SelleTor MP3 Updater";
                    m_texts.copyright = "© 2017 Example Ltd or its affiliates. All rights reserved";
                    m_texts.firmware_available = "There is a new update available for your MP3 player";
                    m_texts.no_firmware_available ="SelleTor MP3 Updater could not find any updates for your MP3 player";
                    m_texts.size = "Size:";
                    m_texts.details = "Drive Details";
                    m_texts.no_internet = "SelleTor MP3 Updater could not connect to the internet. Please confirm your computer can access the internet and click refresh.";
                    m_texts.update_in_progress = "Please wait while your MP3 player is being updated";
                    m_texts.update_done = "Click OK and disconnect your MP3 player to complete the update";
                    m_texts.update_failed = "SelleTor MP3 Updater failed to update your MP3 player. Please try again later.";
                    break;
                case "fr-FR":
                    m_texts.model = "Modèle\u00A0:";
                    m_texts.firmware_version = "Version du micrologiciel\u00A0:";
                    m_texts.serial_number = "Numéro de série :";
                    m_texts.select_language = "Choisir une langue";
                    m_texts.select_drive = "Sélection du lecteur";
                    m_texts.ok = "OK";
                    m_texts.cancel = "Annuler";
                    m_texts.update_firmware = "Mettre à jour maintenant";
                    m_texts.splash_scanning = "Recherche de Lecteurs MP3 SelleTor";
                    m_texts.tooltip_refresh_drives = "Sélectionnez ce bouton pour effectuer une nouvelle recherche du système pour les lecteurs MP3 SelleTor";
                    m_texts.no_drive_found = "SelleTor MP3 Updater n'a pas pu trouver de lecteur MP3";
                    m_texts.admin_rights = "Vous devez disposer des droits d'administration pour utiliser SelleTor MP3 Updater";
                    m_texts.copyright = "© 2017 Example Ltd or its affiliates. All rights reserved";
                    m_texts.firmware_available = "Une nouvelle mise à jour est disponible pour votre lecteur MP3";
                    m_texts.no_firmware_available = "SelleTor MP3 Updater n'a pas pu trouver de mises à jour pour votre lecteur MP3";
                    m_texts.size = "Taille:";
                    m_texts.details = "Détails du lecteur";
                    m_texts.no_internet = "SelleTor MP3 Updater n'a pas pu se connecter à Internet. Veuillez confirmer que votre ordinateur peut accéder à Internet et cliquer sur rafraîchir.";
                    m_texts.update_in_progress = "Veuillez patienter pendant la mise à jour de votre lecteur MP3";
                    m_texts.update_done = "Cliquez sur OK et déconnectez votre lecteur MP3 pour terminer la mise à jour";
                    m_texts.update_failed = "SelleTor MP3 Updater n'a pas réussi à mettre à jour votre lecteur MP3. Veuillez réessayer plus tard.";
                    break;
                case "es-ES":
                    m_texts.model = "Modelo:";
                    m_texts.firmware_version = "Versión de firmware:";
                    m_texts.serial_number = "Número de serie:";
                    m_texts.select_language = "Seleccionar idioma";
                    m_texts.select_drive = "Seleccionar unidad";
                    // Each culture supplies its own wording for the OK and Cancel buttons, so
                    // callers should read these from the struct rather than using fixed captions.
                    m_texts.ok = "Bueno";
                    m_texts.cancel = "Cancelar";
                    m_texts.update_firmware = "Actualizar Ahora";
                    m_texts.splash_scanning = "Buscando Reproductores MP3 SelleTor";
                    m_texts.tooltip_refresh_drives = "Seleccione este botón para volver a escanear el sistema para los reproductores MP3 de SelleTor";
                    m_texts.no_drive_found = "SelleTor MP3 Updater no pudo encontrar ningún reproductor de MP3 SelleTor";
                    m_texts.admin_rights = "Necesitas tener derechos administrativos para usar SelleTor MP3 Updater";
                    m_texts.copyright = "© 2017 Example Ltd or its affiliates. All rights reserved";
                    m_texts.firmware_available = "Hay una nueva actualización disponible para su reproductor de MP3";
                    m_texts.no_firmware_available = "SelleTor MP3 Updater no pudo encontrar ninguna actualización para tu reproductor de MP3";
                    m_texts.size = "Tamaño:";
                    m_texts.details = "Detalles de la unidad";
                    m_texts.no_internet = "SelleTor MP3 Updater no pudo conectarse a Internet. Confirme que su computadora puede acceder a Internet y hacer clic en actualizar.";
                    m_texts.update_in_progress = "Espere mientras su reproductor MP3 se está actualizando";
                    m_texts.update_done = "Haga clic en Aceptar y desconecte su reproductor de MP3 para completar la actualización";
                    m_texts.update_failed = "SelleTor MP3 Updater no pudo actualizar su reproductor de MP3. Por favor, inténtelo de nuevo más tarde.";
                    break;
                case "it-IT":
                    m_texts.model = "Modello:";
                    m_texts.firmware_version = "Versione firmware:";
                    m_texts.serial_number = "Numero di serie:";
                    m_texts.select_language = "Seleziona Lingua";
                    m_texts.select_drive = "Selezione unità";
                    m_texts.ok = "OK";
                    m_texts.cancel = "Annulla";
                    m_texts.update_firmware = "Aggiorna adesso";
                    m_texts.splash_scanning = "Cerchi Lettori MP3 SelleTor";
                    m_texts.tooltip_refresh_drives = "Selezionare questo pulsante per ripetere la scansione del sistema per i lettori MP3 di SelleTor";
                    m_texts.no_drive_found = "SelleTor MP3 Updater non riusciva a trovare qualsiasi lettore MP3 SelleTor";
                    m_texts.admin_rights = "È necessario disporre di diritti amministrativi per usare SelleTor MP3 Updater";
                    m_texts.copyright = "© 2017 Example Ltd or its affiliates. All rights reserved";
                    m_texts.firmware_available = "C'è un nuovo aggiornamento disponibile per il lettore MP3";
                    m_texts.no_firmware_available = "SelleTor MP3 Updater non abbiamo trovato nessun aggiornamenti per il lettore MP3";
                    m_texts.size = "Dimensione:";
                    m_texts.details = "Dettagli unità";
                    m_texts.no_internet = "SelleTor MP3 Updater non poteva connettersi a Internet. Si prega di confermare il computer può accedere a Internet e fare clic su Aggiorna.";
                    m_texts.update_in_progress = "Per favore attendi che il lettore MP3 è in fase di aggiornamento";
                    m_texts.update_done = "Fare clic su OK e scollegare il lettore MP3 per completare l'aggiornamento";
                    m_texts.update_failed = "SelleTor MP3 Updater non è riuscito ad aggiornare il vostro lettore MP3. Per favore riprova più tardi.";
                    break;
                case "he-IL":
                    // The Hebrew strings are stored with Latin words such as "SelleTor", "MP3" and
                    // "Firmware" placed where they appear in right-to-left display. Editing them
                    // in a left-to-right editor can change their displayed order.
                    m_texts.model = "דגם:";
                    m_texts.firmware_version = "Firmware גרסת:";
                    m_texts.serial_number = "מספר סידורי:";
                    m_texts.select_language = "בחר שפה";
                    m_texts.select_drive = "בחר מכשיר";
                    m_texts.ok = "לאשר";
                    m_texts.cancel = "לבטל";
                    m_texts.update_firmware = "עדכן כעת";
                    m_texts.splash_scanning = "SelleTor של MP3 מחפשים נגני";
                    m_texts.tooltip_refresh_drives = "בחר לחצן זה כדי לסרוק מחדש את המערכת עבור נגנים";
                    m_texts.no_drive_found = "SelleTor של MP3 לא היתה אפשרות למצוא בכל נגן";
                    m_texts.admin_rights = "SelleTor MP3 Updater צריך הרשאות מנהל כדי להשתמש";
                    m_texts.copyright = ".או חברות קשורות שלה. כל הזכויות שמורות Example Ltd © 2017";
                    m_texts.firmware_available = "SelleTor של MP3-יש עדכון חדש עבור נגן ה";
                    m_texts.no_firmware_available = "SelleTor של MP3-המעדכן לא מוצאת עדכונים עבור נגן ה";
                    m_texts.size = "קיבולת:";
                    m_texts.details = "פרטים";
                    m_texts.no_internet = ".לא יכול להתחבר לאינטרנט. נא לאשר את המחשב יכול לגשת לאינטרנט ולחץ רענו SelleTor MP3 Updater";
                    m_texts.update_in_progress = "SelleTor של MP3-נא המתן בעת עדכון נגן ה";
                    m_texts.update_done = "להשלמת העדכון MP3-לחץ על אישור ונתק את נגן ה";
                    m_texts.update_failed = ".בבקשה נסה שוב מאוחר יותר .MP3-לא הצליח לעדכן את נגן ה SelleTor MP3 Updater";
                    // The only statement that sets the flag to true, so isHebrew() and the Hebrew
                    // strings always come from the same loadTexts call.
                    m_is_hebrew = true;
                    break;

            }
        }
        /// <summary>
        /// Returns a copy of the whole struct. Fetch it again after each loadTexts call, since a
        /// copy taken earlier keeps the previous language's strings.
        /// </summary>
        public texts getTexts()
        {
            return m_texts;
        }
        /// <summary>
        /// Reflects only the most recent loadTexts call, and returns false if loadTexts has never
        /// been called.
        /// </summary>
        public bool isHebrew()
        {
            return m_is_hebrew;
        }
    }
}
