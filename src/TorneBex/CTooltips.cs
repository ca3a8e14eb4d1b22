/*
 * Attaches tooltips through the dashboard's JavaScript helper. It passes a left-aligned style
 * block, or a right-to-left one when the current culture is Hebrew. Both public methods pass the
 * same class list and differ only in their position pair: createTooltip uses bottom center and
 * createTooltip3 uses top center. init must run first, because both methods dereference the stored
 * dashboard.
 */
namespace TorneBex
{
    public class CTooltips
    {
        private Dashboard m_dashboard;

        /// <summary>
        /// The two style blocks differ only in alignment and bidi direction. One of them is passed
        /// with every tooltip that is created.
        /// </summary>
        private const string m_style = "<style>.qtip{text-align:left;padding:8px;color:#000; font-size: 14px;font-family: Segoe UI;line-height: 1.2;}</style>";
        private const string m_style_hebrew = "<style>.qtip{text-align:right;unicode-bidi:bidi-override;direction:rtl;padding:8px;color:#000; font-size: 14px;font-family: Segoe UI;line-height: 1.2;}</style>";

        private const string m_clasess = "qtip-default qtip qtip-blue qtip-shadow";
        /// <summary>
        /// Each pair goes in as the last two arguments of createTooltipJS. Pair 1 serves
        /// createTooltip and pair 2 serves createTooltip3.
        /// </summary>
        private const string m_my1 = "bottom center";
        private const string m_at1 = "bottom center";

        private const string m_my2 = "top center";
        private const string m_at2 = "top center";





        public void init(Dashboard mainForm)
        {
            m_dashboard = mainForm;
        }

        // could be build to do more directions
        public void createTooltip(string divId, string title, string message, int iX, int iY)
        {
            // Only the style argument depends on the culture. Position, classes, title, message
            // and offsets are passed unchanged.
            if (m_dashboard.getCultureInstance().isHebrew())
            {
              m_dashboard.getJavascriptInstance().createTooltipJS(divId, title, message, iX, iY, m_clasess, m_style_hebrew, m_my1, m_at1);
            }
            else
            {
              m_dashboard.getJavascriptInstance().createTooltipJS(divId, title, message, iX, iY, m_clasess, m_style, m_my1, m_at1);
            }
        }

        // could be build to do more directions
        public void createTooltip3(string divId, string title, string message, int iX, int iY)
        {
            // Same as createTooltip except for the top-center pair. initializeText and
            // enableAccess use this variant for the refresh link.
            if (m_dashboard.getCultureInstance().isHebrew())
            {
              m_dashboard.getJavascriptInstance().createTooltipJS(divId, title, message, iX, iY, m_clasess, m_style_hebrew, m_my2, m_at2);
            }
            else
            {
              m_dashboard.getJavascriptInstance().createTooltipJS(divId, title, message, iX, iY, m_clasess, m_style, m_my2, m_at2);
            }
        }
    }
}
