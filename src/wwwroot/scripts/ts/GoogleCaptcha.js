// Loaded by loadModule(["scripts/ts/GoogleCaptcha.js"]); sets the global the Captcha component calls.
window.googleRecaptcha = function (dotNetRef, elementId, siteKey) {
    grecaptcha.enterprise.render(elementId, {
        sitekey: siteKey,
        callback: token => dotNetRef.invokeMethodAsync('CallbackOnSuccess', token),
        'expired-callback': () => dotNetRef.invokeMethodAsync('CallbackOnExpired'),
    });
};
