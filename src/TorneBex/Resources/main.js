// Page functions that the program calls through WebBrowser.Document.InvokeScript

// puts html into the element
function putinner(id, html) {
    document.getElementById(id).innerHTML = html;
}

// shows (1) or hides (0) the element
function toggleBox(id, show) {
    document.getElementById(id).style.display = (show == 1) ? "block" : "none";
}

// sets the element's background picture; an empty name clears it
function changeIcon(id, picture, repeat) {
    var element = document.getElementById(id);
    element.style.backgroundImage = (picture == "") ? "none" : "url('" + picture + "')";
    element.style.backgroundRepeat = (repeat == 1) ? "repeat" : "no-repeat";
}

// a menu title opens its list; a click anywhere else closes the lists
function initDropDown() {
    $(".menuTitle").click(function (event) {
        $(".dropdown").not($(this).siblings(".dropdown")).hide();
        $(this).siblings(".dropdown").toggle();
        event.stopPropagation();
    });
    $(document).click(function () {
        $(".dropdown").hide();
    });
}

// sets the width of the bar's done part, and shows the percentage when show is 1
function updateProgressBar(id, percent, show) {
    var done = document.getElementById(id);
    done.style.width = percent + "%";
    $(done).siblings(".progressPercent").text((show == 1) ? percent + "%" : "");
}
