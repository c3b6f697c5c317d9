// The library's plain script: global functions it calls through IJSRuntime. A host includes it
// with <script src="_content/zalrorel.product.ui.shared/scripts/interop.js"></script>.
(function () {
    let authChannel = null;
    const channel = () => authChannel ??= new BroadcastChannel('zalrorel-auth-channel');

    // Other tabs receive the message; a channel does not hear its own posts.
    window.postAuthChannelMessage = function (message) {
        channel().postMessage(message);
    };

    window.createAuthChannel = function (dotNetRef) {
        channel().onmessage = e => dotNetRef.invokeMethodAsync('OnAuthChannelMessageEvent', e.data);
        return null;
    };
})();

// Imports each path as a module, relative to the library's _content folder. The library passes a
// string[] as the params array of InvokeVoidAsync, so each path arrives as its own argument.
window.loadModule = function (...paths) {
    const folder = new URL('_content/zalrorel.product.ui.shared/', document.baseURI);
    return Promise.all(paths.map(path => import(new URL(path, folder).href))).then(() => null);
};

// Adds a script tag per URL; resolves when each has loaded, rejects when one fails.
window.loadScript = function (...urls) {
    return Promise.all(urls.map(url => new Promise((resolve, reject) => {
        const script = document.createElement('script');
        script.src = url;
        script.onload = () => resolve(null);
        script.onerror = () => reject(new Error('Could not load ' + url));
        document.head.appendChild(script);
    }))).then(() => null);
};
