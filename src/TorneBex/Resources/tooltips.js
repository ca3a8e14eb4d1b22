// qTip2 tooltip on the element: style is a <style> block for the tip's text, my and at are the
// tip's and the element's corners, x and y move the tip from the element's corner
function createTooltip(id, title, text, x, y, classes, style, my, at) {
    $("#" + id).qtip({
        content: {
            title: title,
            text: style + text
        },
        position: {
            my: my,
            at: at,
            adjust: { x: x, y: y }
        },
        style: {
            classes: classes
        }
    });
}
