// Charts (chart.js), the version dialog and the menu toggle, called from the app through JS interop.
(function () {
    const charts = {};

    // A second chart on one canvas replaces the first.
    function draw(canvasId, config) {
        const canvas = document.getElementById(canvasId);
        if (!canvas) {
            return;
        }
        if (charts[canvasId]) {
            charts[canvasId].destroy();
        }
        charts[canvasId] = new Chart(canvas, config);
    }

    window.renderChart = function (canvasId, type, labelsJson, label, dataJson) {
        draw(canvasId, {
            type: type,
            data: { labels: JSON.parse(labelsJson), datasets: [{ label: label, data: JSON.parse(dataJson) }] }
        });
    };

    window.renderLineChart = function (canvasId, pendingJson, paidJson, labelsJson) {
        draw(canvasId, {
            type: 'line',
            data: {
                labels: JSON.parse(labelsJson),
                datasets: [
                    { label: 'Pending Fees', data: JSON.parse(pendingJson) },
                    { label: 'Paid Fees', data: JSON.parse(paidJson) }
                ]
            },
            options: { maintainAspectRatio: false }
        });
    };

    window.renderPieChart = function (canvasId, dataJson, labelsJson) {
        draw(canvasId, {
            type: 'pie',
            data: { labels: JSON.parse(labelsJson), datasets: [{ data: JSON.parse(dataJson) }] }
        });
    };

    window.openModal = function (id) {
        document.getElementById(id).showModal();
    };

    // The button's data-menu-open holds the state; the menu follows it.
    function showMenu(open) {
        const button = document.getElementById('button-hamburger-menu');
        const menu = document.getElementById('navigation-menu');
        if (!button || !menu) {
            return;
        }
        button.dataset.menuOpen = open;
        button.title = open ? 'Close menu' : 'Open menu';
        menu.hidden = !open;
    }

    window.initNavigationToggle = function () {
        const button = document.getElementById('button-hamburger-menu');
        showMenu(!button || button.dataset.menuOpen !== 'false');
    };

    window.navToggleClick = function () {
        const button = document.getElementById('button-hamburger-menu');
        showMenu(button.dataset.menuOpen === 'false');
    };
})();
