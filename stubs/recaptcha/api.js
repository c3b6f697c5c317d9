// Stand-in for Google's reCAPTCHA script (grecaptcha.render, grecaptcha.enterprise.render,
// getResponse), served by stubs/Bff at https://127.0.0.1:5443/recaptcha/api.js. It draws a
// checkbox; ticking it issues a fresh token to `callback`, and when the token expires (after
// window.recaptchaStandInExpirySeconds, 120 unless set) it is cleared and `expired-callback` runs.
(function () {
    const widgets = [];

    function render(container, params) {
        const element = typeof container === 'string' ? document.getElementById(container) : container;
        const widget = { token: '' };
        widgets.push(widget);

        const box = document.createElement('input');
        box.type = 'checkbox';
        const label = document.createElement('label');
        label.className = 'recaptcha-stand-in';
        label.append(box, " I'm not a robot");
        element.replaceChildren(label);

        box.addEventListener('change', () => {
            if (!box.checked) {
                box.checked = widget.token !== '';
                return;
            }
            const token = widget.token = 'stand-in-' + crypto.randomUUID();
            params.callback?.(token);
            setTimeout(() => {
                if (widget.token === token) {
                    widget.token = '';
                    box.checked = false;
                    params['expired-callback']?.();
                }
            }, (window.recaptchaStandInExpirySeconds ?? 120) * 1000);
        });
        return widgets.length - 1;
    }

    const getResponse = id => widgets[id ?? 0]?.token ?? '';

    window.grecaptcha = { render, getResponse, enterprise: { render, getResponse } };
})();
