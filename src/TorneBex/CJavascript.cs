/*
 * Forwards calls from C# to named JavaScript functions in the page loaded in the Dashboard's
 * webBrowser1 control, using HtmlDocument.InvokeScript with positional argument arrays. Each page
 * operation has a direct method that calls the script on whatever thread it runs on. Most also
 * have a *JS wrapper that uses Control.Invoke on the Dashboard to run the direct method on the UI
 * thread, so worker threads can update the page. init must store the Dashboard before any other
 * member runs, because every call goes through m_dashboard. C# booleans become 1 or 0 before
 * reaching the script, and other values pass through unchanged.
 */
namespace TorneBex
{
    public class CJavascript
    {
        /// <summary>
        /// Set only by init and read by every other member; the page is always reached as
        /// m_dashboard.webBrowser1.Document, so the browser must have a loaded document before
        /// script calls work.
        /// </summary>
        private Dashboard m_dashboard;

        /// <summary>
        /// Must run before any other method, since nothing else assigns m_dashboard.
        /// </summary>
        public void init(Dashboard mainForm)
        {
            this.m_dashboard = mainForm;
        }

        /// <summary>
        /// The argument array order must match the script function's parameter order, because
        /// InvokeScript passes arguments by position. Called from other threads only through
        /// PutInnerJS.
        /// </summary>
        private void putInner(string strDivId, string strValue)
        {
            object[] param = { strDivId, strValue };
            m_dashboard.webBrowser1.Document.InvokeScript("putinner", param);
        }

        /// <summary>
        /// The four integers reach drawCapacityPie in this order, and no scaling or validation
        /// happens on the C# side.
        /// </summary>
        private void drawCapacityPie(int dUsed, int dFree, int dUnallocated, int dOther)
        {
            object[] param = { dUsed, dFree, dUnallocated, dOther };
            m_dashboard.webBrowser1.Document.InvokeScript("drawCapacityPie", param);
        }

        private void drawPartitionsChart()
        {
            m_dashboard.webBrowser1.Document.InvokeScript("drawPartitionsChart");
        }

        /// <summary>
        /// The script receives 1 for true and 0 for false, so toggleLayer("x", true) sends { "x", 1
        /// } to toggleBox. The script function name differs from this method's name.
        /// </summary>
        private void toggleLayer(string strDivId, bool visible)
        {
            int iVisible = 0;
            if (visible == true)
                iVisible = 1;

            object[] param = { strDivId, iVisible };
            m_dashboard.webBrowser1.Document.InvokeScript("toggleBox", param);
        }

        /// <summary>
        /// Key and value strings are passed through unchanged.
        /// </summary>
        private void setKeyValue(string strKeyId, string strValue)
        {
            object[] param = { strKeyId, strValue };
            m_dashboard.webBrowser1.Document.InvokeScript("setKeyValue", param);
        }

        /// <summary>
        /// The integer is handed to the script as given, with no range check here.
        /// </summary>
        private void moveSelectedButton(int iValue)
        {
            object[] param = { iValue };
            m_dashboard.webBrowser1.Document.InvokeScript("moveSelectedButton", param);
        }

        /// <summary>
        /// Identifier, title and value are sent as three positional arguments.
        /// </summary>
        private void setTooltipAttributes(string sId, string sTitle, string sValue)
        {
            object[] param = { sId, sTitle, sValue };
            m_dashboard.webBrowser1.Document.InvokeScript("setTooltipAttributes", param);
        }
        /// <summary>
        /// Top and left are strings, so any unit text in them reaches the script unchanged.
        /// </summary>
        private void setTooltipPosition(string sId, string sTop, string sLeft)
        {
            object[] param = { sId, sTop, sLeft };
            m_dashboard.webBrowser1.Document.InvokeScript("setTooltipPosition", param);
        }
        /// <summary>
        /// The percentage is not clamped here, so values outside 0 to 100 reach the script as they
        /// are.
        /// </summary>
        private void setLongevity(int iPercent)
        {
            object[] param = { iPercent };
            m_dashboard.webBrowser1.Document.InvokeScript("setLongevity", param);
        }

        /// <summary>
        /// Asks the page's own script to reload it, so content drawn by earlier calls is lost
        /// unless redrawn.
        /// </summary>
        private void windowLocationReload()
        {
            m_dashboard.webBrowser1.Document.InvokeScript("windowLocationReload");
        }

        /// <summary>
        /// Passes the given text to the page's eval function and returns the result's ToString
        /// text. It has no Invoke wrapper, so it runs on the calling thread, which must own the
        /// browser control.
        /// </summary>
        public string getJSObjectValue(string JScript)
        {
            object[] param = { JScript };
            return m_dashboard.webBrowser1.Document.InvokeScript("eval", param).ToString();
        }

        /// <summary>
        /// Takes no arguments; showing and hiding the update options are separate script functions.
        /// </summary>
        private void showFirmwareUpdateOptions()
        {
            m_dashboard.webBrowser1.Document.InvokeScript("showFirmwareUpdateOptions");
        }
        private void hideFirmwareUpdateOptions()
        {
            m_dashboard.webBrowser1.Document.InvokeScript("hideFirmwareUpdateOptions");
        }

        /// <summary>
        /// showLightBox and hideLightBox are separate script calls, so callers pair them
        /// themselves.
        /// </summary>
        private void showLightBox()
        {
            m_dashboard.webBrowser1.Document.InvokeScript("showLightBox");
        }
        private void hideLightBox()
        {
            m_dashboard.webBrowser1.Document.InvokeScript("hideLightBox");
        }

        /// <summary>
        /// The show flag is an int rather than a bool, so callers pass the script's expected value
        /// directly.
        /// </summary>
        private void updateProgressBar(string sId, int percent, int show)
        {
            object[] param = { sId, percent, show };
            m_dashboard.webBrowser1.Document.InvokeScript("updateProgressBar", param);
        }

        /// <summary>
        /// Public and unmarshaled, so it must be called on the UI thread. Other threads use
        /// showMessageTipJS, which routes back to this method.
        /// </summary>
        public void showMessageTip(string divId, string message)
        {
            object[] param = { divId, message };
            m_dashboard.webBrowser1.Document.InvokeScript("showMessageTip", param);
        }
        /// <summary>
        /// The nine arguments go to createTooltip in declaration order, with the coordinates as
        /// ints and smy and sat as given.
        /// </summary>
        public void createTooltip(string divId, string title, string message, int iX, int iY, string classes, string style, string smy, string sat)
        {
            object[] param = { divId, title, message, iX, iY, classes, style, smy, sat };
            m_dashboard.webBrowser1.Document.InvokeScript("createTooltip", param);
        }
        /// <summary>
        /// Takes only the element id, which should match the one used when the tip was shown.
        /// </summary>
        public void hideMessageTip(string divId)
        {
            object[] param = { divId };
            m_dashboard.webBrowser1.Document.InvokeScript("hideMessageTip", param);
        }

        /// <summary>
        /// Repeat is already an int here, while changeIconJS accepts a bool and converts it.
        /// </summary>
        public void changeIcon(string divId, string icon, int repeat)
        {
            object[] param = { divId, icon, repeat };
            m_dashboard.webBrowser1.Document.InvokeScript("changeIcon", param);
        }

        /// <summary>
        /// The colour string is not checked, and the script interprets it.
        /// </summary>
        public void changeBackgroundColor(string divId, string color)
        {
            object[] param = { divId, color };
            m_dashboard.webBrowser1.Document.InvokeScript("changeBackgroundColor", param);
        }

        public void changeTextColor(string divId, string color)
        {
            object[] param = { divId, color };
            m_dashboard.webBrowser1.Document.InvokeScript("changeTextColor", param);
        }

        /// <summary>
        /// The is_raid and is_free_red flags are ints, and the percentages are sent without
        /// checking that they add up to any total.
        /// </summary>
        public void drawChartBar(int bar_number, int percent_free, int percent_used, int is_raid, int is_free_red)
        {
            object[] param = { bar_number, percent_free, percent_used, is_raid, is_free_red };
            m_dashboard.webBrowser1.Document.InvokeScript("drawChartBar", param);
        }

        /// <summary>
        /// Hides one bar by number, while hideAllChartBar clears every bar in a single script call.
        /// </summary>
        public void hideChartBar(int bar_number)
        {
            object[] param = { bar_number };
            m_dashboard.webBrowser1.Document.InvokeScript("hideChartBar", param);
        }

        public void hideAllChartBar()
        {
            m_dashboard.webBrowser1.Document.InvokeScript("hideAllChartBar");
        }

        public void drawPerformance()
        {
            m_dashboard.webBrowser1.Document.InvokeScript("drawPerformance");
        }

        /// <summary>
        /// Four doubles and a chart number go to performanceSetData in that order.
        /// </summary>
        public void performanceSetData(double d1, double d2, double d3, double d4, int chart_num)
        {
            object[] param = { d1, d2, d3, d4, chart_num };
            m_dashboard.webBrowser1.Document.InvokeScript("performanceSetData", param);
        }

        /// <summary>
        /// Separate from drawPerformance. The order in which the two must be called is decided by
        /// the page script.
        /// </summary>
        public void performanceInit()
        {
            m_dashboard.webBrowser1.Document.InvokeScript("performanceInit");
        }

        /// <summary>
        /// Like the other carousel methods, it takes no arguments and leaves all state to the page.
        /// </summary>
        public void partnersLoadCarousel()
        {
            m_dashboard.webBrowser1.Document.InvokeScript("partnersLoadCarousel");
        }

        public void featuresLoadCarousel()
        {
            m_dashboard.webBrowser1.Document.InvokeScript("featuresLoadCarousel");
        }

        public void featuresScrollCarousel()
        {
            m_dashboard.webBrowser1.Document.InvokeScript("featuresScrollCarousel");
        }

        /// <summary>
        /// The checked state is an int here, and changeCheckboxJS converts from bool.
        /// </summary>
        public void changeCheckbox(string divId, int iChecked)
        {
            object[] param = { divId, iChecked };
            m_dashboard.webBrowser1.Document.InvokeScript("changeCheckbox", param);
        }

        /// <summary>
        /// The notification text is passed as a single string.
        /// </summary>
        public void showSmartNotification(string notification)
        {
            object[] param = { notification };
            m_dashboard.webBrowser1.Document.InvokeScript("showSmartNotification", param);
        }

        /// <summary>
        /// Both default strings are passed in order, with no processing.
        /// </summary>
        public void setEmailAlertsDefault(string strDefault, string strDefault2)
        {
            object[] param = { strDefault, strDefault2 };
            m_dashboard.webBrowser1.Document.InvokeScript("setEmailAlertsDefault", param);
        }

        /// <summary>
        /// The value is passed unchanged to the script.
        /// </summary>
        public void changeButton(string divId, int value)
        {
            object[] param = { divId, value };
            m_dashboard.webBrowser1.Document.InvokeScript("changeButton", param);
        }

        /// <summary>
        /// Public and unmarshaled like the other direct methods, so callers off the UI thread use
        /// initDropDownJS.
        /// </summary>
        public void initDropDown()
        {
            m_dashboard.webBrowser1.Document.InvokeScript("initDropDown");
        }





        /// <summary>
        /// Control.Invoke takes a Delegate, so each wrapper declares a delegate type matching its
        /// target. The object array must match that signature in count and type, or the call fails
        /// at run time.
        /// </summary>
        delegate void putInnerCallback(string strDivId, string strValue);
        /// <summary>
        /// Control.Invoke is synchronous, so the calling thread blocks until putInner has finished
        /// on the UI thread.
        /// </summary>
        public void PutInnerJS(string strDivId, string strValue)
        {
            m_dashboard.Invoke(new putInnerCallback(this.putInner), new object[] { strDivId, strValue });
        }

        /// <summary>
        /// The four ints are boxed into the array in the same order as the delegate's parameters.
        /// </summary>
        delegate void drawCapacityPieCallback(int dUsed, int dFree, int dUnallocated, int dOther);
        public void drawCapacityPieJS(int dUsed, int dFree, int dUnallocated, int dOther)
        {
            m_dashboard.Invoke(new drawCapacityPieCallback(this.drawCapacityPie), new object[] { dUsed, dFree, dUnallocated, dOther });
        }

        /// <summary>
        /// For parameterless targets, the wrappers call Invoke without an argument array.
        /// </summary>
        delegate void drawPartitionsChartCallback();
        public void drawPartitionsChartJS()
        {
            m_dashboard.Invoke(new drawPartitionsChartCallback(this.drawPartitionsChart));
        }

        /// <summary>
        /// The bool travels through Invoke unchanged, and toggleLayer converts it to 1 or 0 on the
        /// UI thread.
        /// </summary>
        delegate void toggleLayerCallback(string strDivId, bool visible);
        public void toggleLayerJS(string strDivId, bool visible)
        {
            m_dashboard.Invoke(new toggleLayerCallback(this.toggleLayer), new object[] { strDivId, visible });
        }

        delegate void setKeyValueCallback(string strKeyId, string strValue);
        public void setKeyValueJS(string strKeyId, string strValue)
        {
            m_dashboard.Invoke(new setKeyValueCallback(this.setKeyValue), new object[] { strKeyId, strValue });
        }

        /// <summary>
        /// Wraps the private moveSelectedButton, which is otherwise reachable only from inside this
        /// class.
        /// </summary>
        delegate void moveSelectedButtonCallback(int iValue);
        public void moveSelectedButtonJS(int iValue)
        {
            m_dashboard.Invoke(new moveSelectedButtonCallback(this.moveSelectedButton), new object[] { iValue });
        }

        delegate void setTooltipAttributesCallback(string sId, string sTitle, string sValue);
        public void setTooltipAttributesJS(string sId, string sTitle, string sValue)
        {
            m_dashboard.Invoke(new setTooltipAttributesCallback(this.setTooltipAttributes), new object[] { sId, sTitle, sValue });
        }

        delegate void setTooltipPositionCallback(string sId, string sTop, string sLeft);
        public void setTooltipPositionJS(string sId, string sTop, string sLeft)
        {
            m_dashboard.Invoke(new setTooltipPositionCallback(this.setTooltipPosition), new object[] { sId, sTop, sLeft });
        }

        /// <summary>
        /// The percentage crosses threads unchanged.
        /// </summary>
        delegate void setLongevityCallback(int iPercent);
        public void setLongevityJS(int iPercent)
        {
            m_dashboard.Invoke(new setLongevityCallback(this.setLongevity), new object[] { iPercent });
        }

        delegate void windowLocationReloadCallback();
        /// <summary>
        /// Blocks until the reload request has been passed to the page script.
        /// </summary>
        public void windowLocationReloadJS()
        {
            m_dashboard.Invoke(new windowLocationReloadCallback(this.windowLocationReload));
        }

        delegate void showLightBoxCallback();
        public void showLightBoxJS()
        {
            m_dashboard.Invoke(new showLightBoxCallback(this.showLightBox));
        }
        delegate void hideLightBoxCallback();
        public void hideLightBoxJS()
        {
            m_dashboard.Invoke(new hideLightBoxCallback(this.hideLightBox));
        }

        /// <summary>
        /// Passes the int show flag through, matching updateProgressBar's signature.
        /// </summary>
        delegate void updateProgressBarCallback(string sId, int percent, int show);
        public void updateProgressBarJS(string sId, int percent, int show)
        {
            m_dashboard.Invoke(new updateProgressBarCallback(this.updateProgressBar), new object[] { sId, percent, show });
        }

        delegate void showMessageTipCallback(string divId, string message);
        public void showMessageTipJS(string divId, string message)
        {
            m_dashboard.Invoke(new showMessageTipCallback(this.showMessageTip), new object[] { divId, message });
        }

        delegate void hideMessageTipCallback(string divId);
        public void hideMessageTipJS(string divId)
        {
            m_dashboard.Invoke(new hideMessageTipCallback(this.hideMessageTip), new object[] { divId });
        }

        /// <summary>
        /// The delegate repeats createTooltip's nine-parameter signature exactly, which Invoke
        /// needs in order to bind the array.
        /// </summary>
        delegate void createTooltipCallback(string divId, string title, string message, int iX, int iY, string classes, string style, string smy, string sat);
        public void createTooltipJS(string divId, string title, string message, int iX, int iY, string classes, string style, string smy, string sat)
        {
            m_dashboard.Invoke(new createTooltipCallback(this.createTooltip), new object[] { divId, title, message, iX, iY, classes, style, smy, sat });
        }

        /// <summary>
        /// The delegate takes an int, but the wrapper takes a bool. The conversion happens before
        /// Invoke, so changeIconJS("a", "b", false) invokes changeIcon with { "a", "b", 0 }.
        /// </summary>
        delegate void changeIconCallback(string divId, string icon, int repeat);
        public void changeIconJS(string divId, string icon, bool repeat)
        {
            if (repeat == true)
                m_dashboard.Invoke(new changeIconCallback(this.changeIcon), new object[] { divId, icon, 1 });
            else
                m_dashboard.Invoke(new changeIconCallback(this.changeIcon), new object[] { divId, icon, 0 });
        }

        /// <summary>
        /// The colour crosses to the UI thread as given.
        /// </summary>
        delegate void changeBackgroundColorCallback(string divId, string color);
        public void changeBackgroundColorJS(string divId, string color)
        {
            m_dashboard.Invoke(new changeBackgroundColorCallback(this.changeBackgroundColor), new object[] { divId, color });

        }

        delegate void changeTextColorCallback(string divId, string color);
        public void changeTextColorJS(string divId, string color)
        {
            m_dashboard.Invoke(new changeTextColorCallback(this.changeTextColor), new object[] { divId, color });
        }

        /// <summary>
        /// The five ints are forwarded in order to drawChartBar on the UI thread.
        /// </summary>
        delegate void drawChartBarCallback(int bar_number, int percent_free, int percent_used, int is_raid, int is_free_red);
        public void drawChartBarJS(int bar_number, int percent_free, int percent_used, int is_raid, int is_free_red)
        {
            m_dashboard.Invoke(new drawChartBarCallback(this.drawChartBar), new object[] { bar_number, percent_free, percent_used, is_raid, is_free_red });
        }

        /// <summary>
        /// Only the bar number is marshaled.
        /// </summary>
        delegate void hideChartBarCallback(int bar_number);
        public void hideChartBarJS(int bar_number)
        {
            m_dashboard.Invoke(new hideChartBarCallback(this.hideChartBar), new object[] { bar_number });
        }

        delegate void hideAllChartBarCallback();
        public void hideAllChartBarJS()
        {
            m_dashboard.Invoke(new hideAllChartBarCallback(this.hideAllChartBar));
        }

        /// <summary>
        /// From here on the wrappers are internal, so only code in this assembly can call them.
        /// </summary>
        delegate void drawPerformanceCallback();
        internal void drawPerformanceJS()
        {
            m_dashboard.Invoke(new drawPerformanceCallback(this.drawPerformance));
        }

        /// <summary>
        /// The doubles stay doubles through the array, which matches the delegate's parameter
        /// types.
        /// </summary>
        delegate void performanceSetDataCallback(double d1, double d2, double d3, double d4, int chart_num);
        internal void performanceSetDataJS(double d1, double d2, double d3, double d4, int chart_num)
        {
            m_dashboard.Invoke(new performanceSetDataCallback(this.performanceSetData), new object[] { d1, d2, d3, d4, chart_num });
        }

        delegate void performanceInitCallback();
        internal void performanceInitJS()
        {
            m_dashboard.Invoke(new performanceInitCallback(this.performanceInit));
        }

        /// <summary>
        /// No arguments; the carousel state lives entirely in the page.
        /// </summary>
        delegate void partnersLoadCarouselCallback();
        internal void partnersLoadCarouselJS()
        {
            m_dashboard.Invoke(new partnersLoadCarouselCallback(this.partnersLoadCarousel));
        }

        delegate void featuresLoadCarouselCallback();
        internal void featuresLoadCarouselJS()
        {
            m_dashboard.Invoke(new featuresLoadCarouselCallback(this.featuresLoadCarousel));
        }

        /// <summary>
        /// Each call runs the page's scroll function once, synchronously on the UI thread.
        /// </summary>
        delegate void featuresScrollCarouselCallback();
        internal void featuresScrollCarouselJS()
        {
            m_dashboard.Invoke(new featuresScrollCarouselCallback(this.featuresScrollCarousel));
        }

        delegate void changeCheckboxCallback(string divId, int iChecked);
        /// <summary>
        /// Like changeIconJS, this converts the bool to 1 or 0 before marshaling, because
        /// changeCheckbox takes an int.
        /// </summary>
        internal void changeCheckboxJS(string divId, bool bChecked)
        {
            if (bChecked == true)
                m_dashboard.Invoke(new changeCheckboxCallback(this.changeCheckbox), new object[] { divId, 1 });
            else
                m_dashboard.Invoke(new changeCheckboxCallback(this.changeCheckbox), new object[] { divId, 0 });
        }

        /// <summary>
        /// The notification string crosses to the UI thread unchanged.
        /// </summary>
        delegate void showSmartNotificationCallback(string notification);
        internal void showSmartNotificationJS(string notification)
        {
            m_dashboard.Invoke(new showSmartNotificationCallback(this.showSmartNotification), new object[] { notification });
        }

        /// <summary>
        /// Both strings are forwarded in order to setEmailAlertsDefault.
        /// </summary>
        delegate void setEmailAlertsDefaultCallback(string strDefault, string strDefault2);
        internal void setEmailAlertsDefaultJS(string strDefault, string strDefault2)
        {
            m_dashboard.Invoke(new setEmailAlertsDefaultCallback(this.setEmailAlertsDefault), new object[] { strDefault, strDefault2 });
        }

        /// <summary>
        /// The int value is forwarded without conversion.
        /// </summary>
        delegate void changeButtonCallback(string divId, int value);
        internal void changeButtonJS(string divId, int value)
        {
            m_dashboard.Invoke(new changeButtonCallback(this.changeButton), new object[] { divId, value });
        }

        /// <summary>
        /// The last wrapper; it blocks until the page's initDropDown has run on the UI thread.
        /// </summary>
        delegate void initDropDownCallback();
        internal void initDropDownJS()
        {
            m_dashboard.Invoke(new initDropDownCallback(this.initDropDown));
        }

    }
}
