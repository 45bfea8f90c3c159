// Messages that the pages hand to the client-side checks, in the user's language.
var MsgMaximumLength, MsgEnterDate, MsgEnterToDate, MsgCheckDate = [];

function MaxLengthh(message) { MsgMaximumLength = message; }

function SetAlertMessages(enterDate, enterToDate) { MsgEnterDate = enterDate; MsgEnterToDate = enterToDate; }

function SetAlertCheckDate() { MsgCheckDate = Array.prototype.slice.call(arguments); }
