// Post and look-up helpers that every view shares.

// Some actions answer Json(JsonConvert.SerializeObject(...)): a JSON string holding JSON, so it is parsed twice.
function parse(text) {
    var data = JSON.parse(text);
    if (typeof data === 'string') {
        try { data = JSON.parse(data); } catch (e) { }
    }
    return data;
}

function send(url, data, done) {
    var xhr = new XMLHttpRequest();
    xhr.open('POST', url);
    xhr.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
    xhr.onload = function () { done(parse(xhr.responseText)); };
    xhr.send(new URLSearchParams(data).toString());
}

// onsubmit="return save(this)": posts the form to its action and shows the answer in its .answer.
function save(form) {
    send(form.getAttribute('action'), new FormData(form), function (answer) {
        form.querySelector('.answer').textContent = answer === 1 ? '1: saved' : answer === -1 ? '-1: already there' : answer;
    });
    return false;
}

function remove(url, id) {
    send(url, { id: id }, function () { location.reload(); });
}

function cell(value) {
    var match = /^\/Date\((-?\d+)\)\/$/.exec(value);
    return match ? new Date(+match[1]).toISOString().slice(0, 10) : value === null ? '' : value;
}

// Shows what a look-up answers as a table in the element with the given id; done gets the rows.
function show(url, data, id, done) {
    send(url, data, function (answer) {
        var rows = answer !== null && typeof answer === 'object' ? [].concat(answer) : [{ Answer: answer }];
        var keys = rows.length ? Object.keys(rows[0]).filter(function (k) { return typeof rows[0][k] !== 'object' || rows[0][k] === null; }) : [];
        var html = '<tr><th>' + keys.join('</th><th>') + '</th></tr>';
        rows.forEach(function (row) {
            html += '<tr><td>' + keys.map(function (k) { return cell(row[k]); }).join('</td><td>') + '</td></tr>';
        });
        document.getElementById(id).innerHTML = html;
        if (done) done(rows);
    });
}
