// The grid in Debian's chromium, against the example app, which the test starts on a loopback port.
const { test, before, after, beforeEach, afterEach } = require('node:test');
const assert = require('node:assert');
const { spawn } = require('node:child_process');
const path = require('node:path');
const { chromium } = require('playwright-core');

const url = 'http://127.0.0.1:5091';
let server, browser, page, errors;

before(async () => {
    server = spawn('dotnet', ['run', '--project', path.join(__dirname, '../../example'), '--no-launch-profile', '--urls', url],
        { env: { ...process.env, ASPNETCORE_ENVIRONMENT: 'Development' }, detached: true, stdio: 'ignore' });
    for (let tries = 0; ; tries++) {
        try {
            if ((await fetch(url + '/Home/All')).ok) break;
        } catch {
            if (tries > 240) throw new Error('the example did not start');
        }
        await new Promise(resolve => setTimeout(resolve, 500));
    }
    browser = await chromium.launch({ executablePath: '/usr/bin/chromium', args: ['--no-sandbox', '--disable-gpu', '--disable-background-networking'] });
});

after(async () => {
    await browser?.close();
    process.kill(-server.pid);
});

beforeEach(async () => {
    page = await browser.newPage({ viewport: { width: 1000, height: 600 } });
    errors = [];
    page.on('pageerror', error => errors.push(error.message));
    await page.goto(url);
    await page.waitForSelector('#products tr.jqgrow');
});

afterEach(async () => {
    await page.close();
    assert.deepStrictEqual(errors, []);
});

const cellTexts = column => page.$$eval(`#products tr.jqgrow td[aria-describedby="products_${column}"]`, cells => cells.map(cell => cell.textContent));
const serverIds = async () => (await (await fetch(url + '/Home/All')).json()).rows.map(row => row.id);

test('rows from the data action show', async () => {
    assert.deepStrictEqual(await cellTexts('name'), ['Pencil', 'Notebook', 'Eraser', 'Stapler', 'Ruler']);
});

test('a toolbar search narrows the rows', async () => {
    await page.fill('#gs_name', 'Pen');
    await Promise.all([page.waitForResponse(response => response.url().includes('_search=true')), page.press('#gs_name', 'Enter')]);
    await page.waitForFunction(() => $('#products tr.jqgrow').length === 1);
    assert.deepStrictEqual(await cellTexts('name'), ['Pencil']);
});

test('a row added in the add dialog shows at once and, after the save button, is on the server', async () => {
    await page.click('#add_products');
    await page.fill('#FrmGrid_products #id', '6');
    await page.fill('#FrmGrid_products #name', 'Glue');
    await page.fill('#FrmGrid_products #price', '2.5');
    await page.click('#sData');
    assert.ok((await cellTexts('name')).includes('Glue'));
    assert.ok(!(await serverIds()).includes(6));

    await Promise.all([page.waitForResponse(response => response.url().includes('/Home/Data')), page.click('#save_products_0')]);
    assert.ok((await serverIds()).includes(6));
});

test('a deleted row is gone from the server', async () => {
    await page.click('#products tr[id="3"] td');
    await page.click('#del_products');
    await Promise.all([page.waitForResponse(response => response.url().includes('/Home/Delete')), page.click('#dData')]);
    assert.ok(!(await serverIds()).includes(3));
});

test('a column widens to fit a long value', async () => {
    const name = 'A product with a name long enough to need a wider column than the others';
    await fetch(url + '/Home/Save', { method: 'POST', headers: { 'Content-Type': 'application/json' }, body: JSON.stringify([{ id: 7, name, price: 1, status: 'Active' }]) });
    await page.reload();
    await page.waitForFunction(() => $('#products tr.jqgrow').length === 6);
    const fits = await page.$$eval('#products tr.jqgrow td', cells => cells.every(cell => cell.scrollWidth <= cell.clientWidth));
    const idWidth = await page.$eval('#products_id', th => th.offsetWidth);
    assert.ok(fits, 'every value fits its column');
    assert.ok(idWidth < 120, `the Id column stays narrow (${idWidth}px)`);
});

test('the edit form shows and saves the string, array and dictionary editors', async () => {
    await page.click('#products tr[id="1"] td');
    await page.click('#edit_products');
    const form = '#FrmGrid_products';
    assert.strictEqual(await page.inputValue(`${form} textarea#notes`), 'Soft\nHB');
    assert.deepStrictEqual(await page.$$eval(`${form} #tags input`, inputs => inputs.map(input => input.value)), ['wood', 'office']);
    assert.deepStrictEqual(await page.$$eval(`${form} #attributes input`, inputs => inputs.map(input => input.value)), ['color', 'yellow']);

    await page.fill(`${form} textarea#notes`, 'Soft\nHB\nround');
    await page.fill(`${form} #tags .jqgrid-collection-entry:nth-child(2) input`, 'school');
    await page.click(`${form} #attributes button[title="Add"]`);
    await page.fill(`${form} #attributes .jqgrid-collection-entry:nth-child(2) input:first-child`, 'size');
    await page.fill(`${form} #attributes .jqgrid-collection-entry:nth-child(2) input:nth-child(2)`, 'long');
    await page.click('#sData');
    assert.strictEqual((await cellTexts('tags'))[0], 'wood, school');
    assert.strictEqual((await cellTexts('attributes'))[0], 'color: yellow; size: long');
    await page.click('#cData');

    await Promise.all([page.waitForResponse(response => response.url().includes('/Home/Data')), page.click('#save_products_0')]);
    const pencil = (await (await fetch(url + '/Home/All')).json()).rows[0];
    assert.deepStrictEqual([pencil.notes, pencil.tags, pencil.attributes], ['Soft\nHB\nround', ['wood', 'school'], { color: 'yellow', size: 'long' }]);
});
